/*
 * Lays out grid and list items inside a scroll content RectTransform. The getContextSize overloads
 * size a grid by rounding the row count up. getPos maps a row and column to an anchored position,
 * stepping right and down from an origin. The update methods combine both: they resize the content
 * height and place each item centred on its cell. They can also start a DOTween sequence that
 * drops the item 500 units and slides it back, with later rows arriving later. The Dictionary
 * overloads copy the values into a list and hand off to the list versions.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Code.Game_hotfix.GameLib
{
    public class CalcScroll
    {
        /// <summary>
        /// 
        /// </summary>
        /// <returns>The context size.</returns>
        /// <param name="count">生成列表的数量.</param>
        /// <param name="width">格子宽度</param>
        /// <param name="height">格子 高度.</param>
        /// <param name="gap">行 / 列之间的间距.</param>
        /// <param name="cols_count">显示的列数</param>
        public static Vector2 getContextSize(int count, float width, float height, float gap, int cols_count = 1)
        {
            // Integer division plus the remainder check rounds rows up: 7 items in 3 columns give
            // 2 rows, then 3. With 100-wide cells and gap 10, the width is 3*100+2*10 = 320; with
            // 50-high rows, the height is 3*50+2*10 = 170. cols_count 0 throws
            // DivideByZeroException, and count 0 yields a height of minus one gap.
            int row_count = count / cols_count; //行数

            if ((count % cols_count) > 0) row_count++;

            float normal_width = (cols_count - 1) * gap + width * cols_count;
            float normal_height = (row_count - 1) * gap + height * row_count;

            return new Vector2(normal_width, normal_height);
        }

        public static Vector2 getContextSize(int count, int colCount, float width, float height, float gap, int cols_count = 1)
        {
            int row_count = count / cols_count; //行数

            if ((count % cols_count) > 0) row_count++;

            float normal_width = (cols_count - 1) * gap + width * cols_count;
            float normal_height = (row_count - 1) * gap + height * row_count;

            return new Vector2(normal_width, normal_height);
        }

        /// <summary>
        /// 计算contextSize
        /// </summary>
        /// <param name="count">生成列表的数量.</param>
        /// <param name="width">格子宽度</param>
        /// <param name="height">格子 高度.</param>
        /// <param name="width_gap">列之间的间距.</param>
        /// <param name="height_gap">行之间的间距</param>
        /// <param name="cols_count">显示的列数</param>
        /// <returns></returns>
        public static Vector2 getContextSize(int count, float width, float height, float width_gap, float height_gap, int cols_count = 1)
        {
            // Same rounding as above but with separate column and row gaps;
            // updateScaleContextRowsAndCols sizes its content with this overload.
            int row_count = count / cols_count; //行数

            if ((count % cols_count) > 0) row_count++;


            float normal_width = (cols_count - 1) * width_gap + width * cols_count;
            float normal_height = (row_count - 1) * height_gap + height * row_count;

            return new Vector2(normal_width, normal_height);
        }

        /// <summary>
        /// 获得不规则显示容器的大小 (3增)
        /// </summary>
        /// <returns>不规则显示容器的大小</returns>
        /// <param name="rows">列表元素的容器</param>
        /// <param name="height_gap">高度间距</param>
        /// <param name="colCount">列数</param>
        public static Vector2 getContentSize_irregular(List<RectTransform> rows, float height_gap, RectTransform contextArea, int colCount = 1)
        {

            // Rows are stacked vertically with no columns. The height sums every row height plus
            // one gap per row, the last row included, and the width is taken from the last row.
            // For example, heights 40 and 60 with gap 10 give 120.
            float containerHight = 0;
            float containerWidth = 0;

            foreach (RectTransform rowRect in rows)
            {
                containerHight += rowRect.sizeDelta.y + height_gap;
                containerWidth = rowRect.sizeDelta.x;
            }
            // Only the content height changes and its width is kept, while the returned size
            // carries the last row's width. An empty list sets the height to 0 and returns zero.
            contextArea.sizeDelta = new Vector2(contextArea.sizeDelta.x, containerHight);
            Vector2 contextSize = new Vector2(containerWidth, containerHight);

            //设置坐标
            int count = 0;
            int heightGapCount = 0;
            float lastSizeY = 0;
            foreach (RectTransform r in rows)
            {
                // Each row is centred on its own height below the rows before it. With heights 40
                // and 60 and gap 10, y is -20 for the first row and -40-30-10 = -80 for the
                // second; x is half the width.
                Vector2 newPos = new Vector2(containerWidth / 2, -lastSizeY - r.sizeDelta.y / 2 - height_gap * heightGapCount);

                lastSizeY += r.sizeDelta.y;

                Vector3 tempPos = new Vector3(newPos.x, newPos.y, 0);

                r.anchoredPosition = tempPos;


                //for align
                Sequence s = DOTween.Sequence();

                s.Append(r.DOAnchorPosY(tempPos.y - 500, 0.01f));
                // Every row here slides back over 0.1 s after the 0.01 s drop.
                s.Append(r.DOAnchorPosY(tempPos.y, 0.1f + count * 0.1f));

                heightGapCount++;
            }

            return contextSize;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns>The position.</returns>
        /// <param name="row">所在行数</param>
        /// <param name="col">所在列数</param>
        /// <param name="width">格子 宽</param>
        /// <param name="height">格子 高.</param>
        /// <param name="gap">列 之间的间距.</param>
        /// <param name="pyx">开始位置的横坐标修正量.</param>
        /// <param name="pyy">开始位置竖坐标修正量.</param>
        public static Vector2 getPos(int row, int col, float width, float height, float gap, float pyx, float pyy)
        {

            // Each column step is one cell plus one gap to the right, and each row step is one
            // cell plus one gap down. Row 1, column 2 with 100x50 cells, gap 10 and origin (-110,
            // 60) gives (110, 0).
            float tx = col * gap + width * col + pyx;
            float ty = pyy - (row * gap + height * row);
            return new Vector2(tx, ty);
        }

        /// <summary>
        /// 获取位置 自动计算格式
        /// </summary>
        /// <returns>The position.</returns>
        /// <param name="row">所在行数</param>
        /// <param name="col">所在列数</param>
        /// <param name="width">格子 宽</param>
        /// <param name="height">格子 高.</param>
        /// <param name="width_gap">列之间的间距.</param>
        /// <param name="height_gap">行之间的间距</param>
        /// <param name="pyx">开始位置的横坐标修正量.</param>
        /// <param name="pyy">开始位置竖坐标修正量.</param>
        public static Vector2 getPos(int row, int col, float width, float height, float width_gap, float height_gap, float pyx, float pyy)
        {
            // Same as the getPos above, but with separate gaps for columns and rows.
            float tx = col * width_gap + width * col + pyx;
            float ty = pyy - (row * height_gap + height * row);
            return new Vector2(tx, ty);
        }


        /// <summary>
        /// 获取位置 自动计算格式
        /// </summary>
        /// <returns>The position.</returns>
        /// <param name="row">所在行数</param>
        /// <param name="col">所在列数</param>
        /// <param name="width">格子 宽</param>
        /// <param name="height">格子 高.</param>
        /// <param name="width_gap">列之间的间距.</param>
        /// <param name="height_gap">行之间的间距</param>
        /// <param name="pyx">开始位置的横坐标修正量.</param>
        /// <param name="pyy">开始位置竖坐标修正量.</param>
        public static Vector2 getPosFromLastverticality(int row, int col, float last_width, float last_height, float width_gap, float height_gap, float pyx, float pyy)
        {
            // Instead of multiplying a cell size, the caller passes the accumulated width and
            // height of earlier items, so cells may differ in size; only the gaps are still
            // multiplied by row and column. Row 2 with 130 of earlier height, gap 5 and pyy 0
            // gives y = -140.
            float tx = col * (width_gap) + last_width + pyx;
            float ty = pyy - (row * (height_gap) + last_height);
            return new Vector2(tx, ty);
        }


        /// <summary>
        /// Updates the context rows and cols.
        /// </summary>
        /// <param name="gridSize">Grid size.</param>
        /// <param name="colCount">Col count.</param>
        /// <param name="width_gap">Width gap.</param>
        /// <param name="height_gap">Height gap.</param>
        /// <param name="rows">网格集合.</param>
        /// <param name="contextArea">Context area.</param>
        public static void updateScaleContextRowsAndCols(Vector2 gridSize, int colCount, float width_gap, float height_gap, Dictionary<string, RectTransform> rows, RectTransform contextArea, bool isDt = true)
        {
            List<RectTransform> list = new List<RectTransform>();

            // Items are placed in the dictionary's enumeration order, which Dictionary does not
            // promise to match insertion order.
            foreach (KeyValuePair<string, RectTransform> pair in rows)
            {
                list.Add(pair.Value);
            }

            updateScaleContextRowsAndCols(gridSize, colCount, width_gap, height_gap, list, contextArea, 0, 0, isDt);
        }


        /// <summary>
        /// Updates the context rows and cols.
        /// </summary>
        /// <param name="gridSize">Grid size.</param>
        /// <param name="colCount">Col count.</param>
        /// <param name="width_gap">Width gap.</param>
        /// <param name="height_gap">Height gap.</param>
        /// <param name="rows">网格集合.</param>
        /// <param name="contextArea">Context area.</param>
        public static void updateScaleContextRowsAndCols(Vector2 gridSize, int colCount, float width_gap, float height_gap, List<RectTransform> rows, RectTransform contextArea, float firstHightGap = 0, float bottomGap = 0, bool isDt = true)
        {
            //设置大小
            Vector2 contextAreaSize = getContextSize(rows.Count, gridSize.x, gridSize.y, width_gap, height_gap, colCount);
            // The content height is the grid height plus the top and bottom gaps; its width is
            // kept.
            contextArea.sizeDelta = new Vector2(contextArea.sizeDelta.x, contextAreaSize.y + firstHightGap + bottomGap);

            int row = 0;
            int count = 0;

            foreach (RectTransform r in rows)
            {
                // The item index becomes a row and column: with 2 columns, index 3 sits in row 1,
                // column 1.
                row = count / colCount;

                // The origin puts the first cell's centre half a cell in from the left and top of
                // a grid centred on the pivot, shifted down by firstHightGap and up by bottomGap.
                // For 5 items in 2 columns with 100x50 cells and gaps 10 and 20, the size is
                // 210x190 and the origin is (-55, 70), so index 3 lands at (55, 0).
                Vector2 newPos = getPos(row, count % colCount, gridSize.x, gridSize.y, width_gap, height_gap, -contextAreaSize.x / 2 + gridSize.x / 2, contextAreaSize.y / 2 - gridSize.y / 2 - firstHightGap + bottomGap);

                Vector3 tempPos = new Vector3(newPos.x, newPos.y, 0);

                r.anchoredPosition = tempPos;

                //for align
                if (isDt)
                {
                    Sequence s = DOTween.Sequence();
                    s.Append(r.DOAnchorPosY(tempPos.y - 500, 0.01f));
                    // Later rows take longer: row 0 slides for 0.1 s and row 2 for 0.3 s.
                    s.Append(r.DOAnchorPosY(tempPos.y, 0.1f + row * 0.1f));
                }

                count++;
            }

            // Resets the content's local y and z to 0 and keeps x.
            contextArea.localPosition = new Vector3(contextArea.localPosition.x, 0);

        }

        /// <summary>
        /// Updates the scroll context.
        /// </summary>
        /// <param name="gridSize">每个方格的尺寸.</param>
        /// <param name="colCount">滚动窗口中的有列数量.</param>
        /// <param name="gap">方格子之前的间距.</param>
        /// <param name="rows">素材的list集合.</param>
        /// <param name="contextArea">组件</param>
        public static void updateScrollContext(Vector2 gridSize, int colCount, float gap, Dictionary<string, RectTransform> rows, RectTransform contextArea, float firstHightGap = 0, bool isAutoMove = true)
        {
            List<RectTransform> list = new List<RectTransform>();

            // Same dictionary-order caveat as the scale variant.
            foreach (KeyValuePair<string, RectTransform> pair in rows)
            {
                list.Add(pair.Value);
            }

            updateScrollContext(gridSize, colCount, gap, list, contextArea, firstHightGap, isAutoMove);
        }


        /// <summary>
        /// Updates the scroll context.
        /// </summary>
        /// <param name="gridSize">每个方格的尺寸.</param>
        /// <param name="colCount">滚动窗口中的有列数量.</param>
        /// <param name="gap">方格子之前的间距.</param>
        /// <param name="rows">素材的list集合.</param>
        /// <param name="contextArea">组件</param>
        public static void updateScrollContext(Vector2 gridSize, int colCount, float gap, List<RectTransform> rows, RectTransform contextArea, float firstHightGap = 0, bool isAutoMove = true, float perAutomoveTime = 0.1f)
        {
            //设置大小
            Vector2 contextAreaSize = getContextSize(rows.Count, gridSize.x, gridSize.y, gap, colCount);
            // Only firstHightGap is added to the height here, and the items are pushed down by it
            // after getPos rather than through the getPos origin.
            contextArea.sizeDelta = new Vector2(contextArea.sizeDelta.x, contextAreaSize.y + firstHightGap);

            int row = 0;
            int count = 0;

            foreach (RectTransform r in rows)
            {
                row = count / colCount;

                Vector2 newPos = getPos(row, count % colCount, gridSize.x, gridSize.y, gap, -contextAreaSize.x / 2 + gridSize.x / 2, contextAreaSize.y / 2 - gridSize.y / 2);

                Vector3 tempPos = new Vector3(newPos.x, newPos.y - firstHightGap, 0);

                r.anchoredPosition = tempPos;


                //for align
                Sequence s = DOTween.Sequence();
                // The sequence is always created, but it stays empty when isAutoMove is false,
                // which leaves the items at their final positions.
                if (isAutoMove)
                {
                    s.Append(r.DOAnchorPosY(tempPos.y - 500, 0.01f));
                    // With perAutomoveTime 0.1, row 0 slides for 0.2 s and row 2 for 0.3 s...
                    // correction: row 0 slides for 0.1 s and row 2 for 0.3 s.
                    s.Append(r.DOAnchorPosY(tempPos.y, perAutomoveTime + (row * perAutomoveTime)));
                }

                count++;
            }
        }

        /// <summary>
        /// Updates the scroll context horizontal.
        /// </summary>
        /// <param name="gridSize">Grid size.</param>
        /// <param name="gap">Gap.</param>
        /// <param name="rows">Rows.</param>
        /// <param name="contextArea">Context area.</param>
        public static void updateScrollContextHorizontal(Vector2 gridSize, float gap, List<RectTransform> rows, RectTransform contextArea)
        {
            //设置大小
            Vector2 contextAreaSize = rows.Count == 0 ? Vector2.zero : getContextSize(rows.Count, gridSize.x, gridSize.y, gap, rows.Count);
            // All items form one row with as many columns as items, so n cells of width w need n*w
            // + (n-1)*gap, and both content width and height are set. An empty list is
            // special-cased to zero size, which also leaves the loop below unrun, so col 0 is
            // never a divisor.
            contextArea.sizeDelta = new Vector2(contextAreaSize.x, contextAreaSize.y);


            int col = rows.Count;
            int count = 0;
            int row = 0;

            foreach (RectTransform r in rows)
            {
                // The index is always below col, so row stays 0 and every item slides for 0.1 s.
                row = count / col;

                Vector2 newPos = getPos(row, count % col, gridSize.x, gridSize.y, gap, -contextAreaSize.x / 2 + gridSize.x / 2, contextAreaSize.y / 2 - gridSize.y / 2);

                Vector3 tempPos = new Vector3(newPos.x, newPos.y, 0);

                r.anchoredPosition = tempPos;

                //for align
                Sequence s = DOTween.Sequence();

                s.Append(r.DOAnchorPosY(tempPos.y - 500, 0.01f));
                s.Append(r.DOAnchorPosY(tempPos.y, 0.1f + row * 0.1f));


                count++;
            }
        }

    }
}
