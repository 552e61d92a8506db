/*
 * Virtualises a vertical list by keeping one slot per logical row in filledContent, with null
 * meaning no GameObject is assigned. adjustView reads the panel's clip offset to find the first
 * visible row. It returns rows outside a window around that row to the caller-owned pool through
 * releaseContent, and takes objects from the front of the pool for empty rows inside the window
 * through fillContent. The pool must hold enough objects for the window. The count-changing
 * methods and the refresh helpers re-run these callbacks on the rows that are filled.
 */
using System.Collections.Generic;
using UnityEngine;
public class UtilScrollViewCustom
{
    public delegate void ContentFunction(GameObject content, int index);
    public delegate void AddedFunction();

    /// <summary>
    /// contentMiddleBound is subtracted from the rows after the start row to find the lower window
    /// edge. contentUpperBound and contentLowerBound are the extra rows kept filled above and below
    /// the window.
    /// </summary>
    private int contentMiddleBound;
    private int contentUpperBound;
    private int contentLowerBound;

    private UIPanel mPanel;
    /// <summary>
    /// Row height, in the same units as the panel's clipOffset.y.
    /// </summary>
    private int contentHeight;
    private List<GameObject> contentPool;
    private ContentFunction releaseContent;
    private ContentFunction fillContent;
    private AddedFunction addedFunction;

    public List<GameObject> filledContent;

    /// <summary>
    /// All three bounds start equal to boundSize, and every row starts empty. Nothing is filled
    /// until adjustView runs.
    /// </summary>
    public UtilScrollViewCustom(UIPanel panel, int contentCount, int boundSize, int height, List<GameObject> pool, ContentFunction release, ContentFunction fill)
    {
        mPanel = panel;
        contentMiddleBound = boundSize;
        contentUpperBound = boundSize;
        contentLowerBound = boundSize;
        contentHeight = height;
        contentPool = pool;
        releaseContent = release;
        fillContent = fill;

        filledContent = new List<GameObject>();
        for (int i = 0; i < contentCount; i++)
            filledContent.Add(null);
    }

    /// <summary>
    /// Appends empty rows while leaving already-filled rows untouched. Pass adjust as true to fill
    /// the new rows right away.
    /// </summary>
    public void expandContentCount(int count, bool adjust)
    {
        for (int i = 0; i < count; i++)
            filledContent.Add(null);

        if (adjust)
            adjustView();
    }

    /// <summary>
    /// Every filled object is released and returned to the pool before the row list is rebuilt at
    /// the new size and refilled from scratch.
    /// </summary>
    public void adjustContentCount(int newCount)
    {
        for (int i = 0; i < filledContent.Count; i++)
        {
            if (filledContent[i] != null)
            {
                releaseContent(filledContent[i], i);
                contentPool.Add(filledContent[i]);
            }
        }

        filledContent.Clear();
        for (int i = 0; i < newCount; i++)
            filledContent.Add(null);

        adjustView();
    }

    /// <summary>
    /// Rebuilds each filled row in place: the same object is released and refilled at its index
    /// without passing through the pool.
    /// </summary>
    public void readjustContent()
    {
        for (int i = 0; i < filledContent.Count; i++)
        {
            if (filledContent[i] != null)
            {
                releaseContent(filledContent[i], i);
                fillContent(filledContent[i], i);
            }
        }
    }

    /// <summary>
    /// Only stores the new bounds. They take effect on the next adjustView call.
    /// </summary>
    public void adjustBoundSize(int middle, int upper, int lower)
    {
        contentMiddleBound = middle;
        contentUpperBound = upper;
        contentLowerBound = lower;
    }

    public void setAddedFunction(AddedFunction func)
    {
        addedFunction = func;
    }

    public void adjustView()
    {
        Vector2 offset = mPanel.clipOffset;
        // Worked example: clipOffset.y -250 with height 100 gives Floor(-2.5) = -3, then 3, so row
        // 3 is the start. A positive offset clamps to 0.
        int buttonStartPos = Mathf.Max(0, (int)Mathf.Floor(offset.y / contentHeight) * -1);
        // With 20 rows, start 3 and middle 5, this is 20 - 3 - 5 = 12 rows past the window.
        int buttonEndPos = Mathf.Max(0, filledContent.Count - buttonStartPos - contentMiddleBound);

        int i = 0;

        #region Disable out of upper bound content
        if (buttonStartPos > contentUpperBound)
        {
            // With start 3 and upper 2, row 0 is released. i stops at 1, which is the first row of
            // the kept window.
            for (; i < buttonStartPos - contentUpperBound && i < filledContent.Count; i++)
            {
                if (filledContent[i] != null)
                {
                    releaseContent(filledContent[i], i);
                    contentPool.Add(filledContent[i]);
                    filledContent[i] = null;
                }
            }
        }
        #endregion

        int j = filledContent.Count - 1;

        #region Disable out of lower bound content
        if (buttonEndPos > contentLowerBound)
        {
            // With end 12 and lower 2, p = 19 - 10 = 9. Rows 19 down to 10 are released and j
            // stops at 9, so rows 1 to 9 stay filled.
            for (int p = filledContent.Count - 1 - (buttonEndPos - contentLowerBound); j > p; j--)
            {
                if (filledContent[j] != null)
                {
                    releaseContent(filledContent[j], j);
                    contentPool.Add(filledContent[j]);
                    filledContent[j] = null;
                }
            }
        }
        #endregion

        #region Enable In View Content
        for (; i <= j; i++)
        {
            if (filledContent[i] == null)
            {
                // Objects are taken from the front of the pool. An empty pool at this point
                // throws.
                filledContent[i] = contentPool[0];
                fillContent(filledContent[i], i);
                contentPool.RemoveAt(0);
            }
        }
        #endregion

        // Runs after every adjustView, including those triggered by expandContentCount and
        // adjustContentCount.
        if (addedFunction != null)
            addedFunction();
    }

    /// <summary>
    /// Unlike readjustContent, this calls fillContent again without releasing first.
    /// </summary>
    public void refresh()
    {
        for (int i = 0; i < filledContent.Count; i++)
        {
            if (filledContent[i] != null)
                fillContent(filledContent[i], i);
        }
    }
}
