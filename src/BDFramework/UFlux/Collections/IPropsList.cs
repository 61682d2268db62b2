/*
 * A props list with change tracking. While IsChanged holds, callers read the new, removed and
 * changed entries, then call ClearChangedData to reset them. Foreach passes each entry's index
 * along with its props.
 */
using System;
using BDFramework.UFlux.View.Props;


namespace BDFramework.UFlux.Collections
{
    public interface IPropsList
    {
        int Count { get; }

        void Foreach(Action<int, APropsBase> action);
        bool IsChanged { get; }
        APropsBase[] GetNewDatas();
        APropsBase[] GetRemovedDatas();
        APropsBase[] GetChangedDatas();
        void ClearChangedData();
    }
}
