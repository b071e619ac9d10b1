/*
 * Keeps recharge products in insertion order and reads them back by enumerator, by count or by
 * position. Each RechargeUnitInfo is a plain holder of an id, a code, a name, an amount and a
 * balance.
 */
using System.Collections;
using System.Collections.Generic;

public class RechargeInfo
{
    List<RechargeUnitInfo> _unitInfos = new List<RechargeUnitInfo>();

    public IEnumerator GetUnitInfosEnumerator()
    {
        return _unitInfos.GetEnumerator();
    }

    public void AddRechargeUnitInfo(RechargeUnitInfo unitInfo)
    {
        _unitInfos.Add(unitInfo);
    }

    public void ClearRechargeUnitInfos()
    {
        _unitInfos.Clear();
    }

    public int Count()
    {
        return _unitInfos.Count;
    }

    public RechargeUnitInfo GetRechargeUnitInfo(int iIndex)
    {
        // Out-of-range indexes, negatives and any index into an empty list all return null instead
        // of throwing, so callers must check for null.
        if (iIndex < 0 || iIndex >= _unitInfos.Count)
        {
            return null;
        }

        return _unitInfos[iIndex];
    }

}

public class RechargeUnitInfo
{
    private int m_iProductId;
    private string m_strPGProductCode;
    private string m_strName;
    /// <summary>
    /// Despite the i prefix this field is a float, so fractional amounts are kept as given.
    /// </summary>
    private float m_iRechargeAmount;
    private int m_iGameBalance;

    public int ProductId
    {
        set { m_iProductId = value; }
        get { return m_iProductId; }
    }

    public string PGProductCode
    {
        set { m_strPGProductCode = value; }
        get { return m_strPGProductCode; }
    }

    public string Name
    {
        set { m_strName = value; }
        get { return m_strName; }
    }

    public float RechargeAmount
    {
        set { m_iRechargeAmount = value; }
        get { return m_iRechargeAmount; }
    }

    public int GameBalance
    {
        set { m_iGameBalance = value; }
        get { return m_iGameBalance; }
    }

}
