/*
 * Fills the public properties of a value object from a LitJson object by reflection. Each JSON key
 * that names a property of the runtime type is converted from its text form to that property's
 * type and assigned. Keys with no matching property are skipped. A value that fails to convert is
 * logged with its key and text, and the property keeps its previous value.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

namespace Code.Game_hotfix.GameLib
{
    public class BaseVo
    {
        public void initData(JsonData result)
        {
            foreach (KeyValuePair<string, JsonData> de in result)
            {
                string _k = de.Key;
                Type t = this.GetType();
                if (t.GetProperty(_k) != null)
                {
                    object o;
                    string str;
                    // A null JSON value becomes the empty string, which every numeric branch below
                    // rejects, so it ends up in the error log.
                    if (de.Value == null)
                    {
                        str = "";
                    }
                    else
                    {
                        str = de.Value.ToString();
                    }
                    try
                    {
                        if (t.GetProperty(_k).PropertyType == typeof(long))
                        {
                            // Exact integer text parses directly. Text such as "12.7" or "1e3"
                            // goes through double and is truncated, giving 12 and 1000.
                            o = long.TryParse(str, out long exact) ? exact : (long)double.Parse(str);
                        }
                        else if (t.GetProperty(_k).PropertyType == typeof(BigInteger))
                        {
                            // Falls back to double for decimal or exponent text, so precision
                            // beyond a double is lost in that path.
                            o = BigInteger.TryParse(str, out BigInteger big) ? big : new BigInteger(double.Parse(str));
                        }
                        else if (t.GetProperty(_k).PropertyType == typeof(int))
                        {

                            // Always parsed through double and truncated, so "3.9" becomes 3.
                            o = (int)double.Parse(str);
                        }
                        else if (t.GetProperty(_k).PropertyType == typeof(JsonData)
                             || t.GetProperty(_k).PropertyType == typeof(List<int>)
                             || t.GetProperty(_k).PropertyType == typeof(List<string>))
                        {
                            // These property types receive the JsonData node itself rather than
                            // its text.
                            o = de.Value;
                        }
                        else
                        {
                            // All other property types, such as string, float or bool, are
                            // converted from the text by Convert.ChangeType.
                            o = Convert.ChangeType(str, t.GetProperty(_k).PropertyType);
                        }

                        t.GetProperty(_k).SetValue(this, o, null);
                    }
                    catch (Exception ex)
                    {
                        UnityEngine.Debug.LogError("解析出错" + _k + "=======" + str);
                    }

                }
            }
        }
    }
}
