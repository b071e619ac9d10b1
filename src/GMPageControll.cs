/*
 * This builds a row of page dots under a parent object, one dot per page, with the current page
 * using the highlighted prefab, and centres the row by moving that parent. SetPageControll
 * destroys the earlier dots first, so it can be called again whenever the pages change.
 */
using UnityEngine;
using System.Collections.Generic;

public class GMPageControll : MonoBehaviour {
    public GameObject preDot;
    public GameObject preDotON;
    public GameObject porsitionDummy;

    float dotSize = 22.0f;

    public Dictionary<int, GameObject> m_DotList = new Dictionary<int, GameObject>();

    public void SetPageControll(int totalNum, int currentNum)
    {

        ClearPageDot();

        for (int i = 0; i < totalNum; i++)
        {
            // if current page
            if (i == currentNum)
            {
                this.m_DotList.Add(i, NGUITools.AddChild(porsitionDummy, preDotON));
            }
            else
            {
                this.m_DotList.Add(i, NGUITools.AddChild(porsitionDummy, preDot));
            }

        }
        // Dots sit at x = 22, 44, 66, and so on. The parent then moves left by half the last
        // position plus half a dot: with three dots it lands at -44, which puts the dots at -22, 0
        // and 22.
        int index = 1;
        float postion = 0;
        foreach (int key in m_DotList.Keys)
        {
            m_DotList[key].gameObject.transform.localScale = new Vector3(12, 12, 1);
            postion = index * dotSize;
            m_DotList[key].gameObject.transform.localPosition = new Vector3(postion, 0, -1);
            index++;
        }
        porsitionDummy.transform.localPosition = new Vector3(-(postion / 2 + dotSize / 2), porsitionDummy.transform.localPosition.y, porsitionDummy.transform.localPosition.z);
    }

    public void ClearPageDot()
    {
        if (m_DotList.Count > 0)
        {
            foreach (int key in m_DotList.Keys)
            {
                NGUITools.DestroyImmediate(m_DotList[key].gameObject);

            }
            m_DotList.Clear();
        }
    }
}
