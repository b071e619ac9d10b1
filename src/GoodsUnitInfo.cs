/*
 * Plain record for one goods entry: two indexes, a GoodsType, an amount, three prices, a mark and
 * a name. Each field is exposed through a get/set property with no checks. Numeric fields stay
 * zero and GoodsName stays null until set.
 */
using System;

public class GoodsUnitInfo
{
	private int				m_iGoodsIndex;
    private GoodsType m_eType;
    private int				m_iItemIndex;
    private int				m_iAccount;
    private int				m_iPriceCash;
    private int				m_iPriceCoin;
    private int				m_iPriceOriginal;
    private int				m_iMark;
    /// <summary>
    /// Holds the string read and written by the GoodsName property.
    /// </summary>
    private string			m_iGoodsName;

	public int GoodsIndex
	{
		set{ m_iGoodsIndex = value; }
		get { return m_iGoodsIndex; }
	}

	public GoodsType Type
	{
		set{ m_eType = value; }
		get { return m_eType; }
	}

    public int ItemIndex
	{
		set { m_iItemIndex = value; }
		get { return m_iItemIndex; }
	}

	public int Account
	{
		set{ m_iAccount = value; }
		get { return m_iAccount; }
	}

	public int PriceCash
	{
		set { m_iPriceCash = value; }
		get { return m_iPriceCash; }
	}

	public int PriceCoin
	{
		set { m_iPriceCoin = value; }
		get { return m_iPriceCoin; }
	}

	public int PriceOriginal
	{
		set { m_iPriceOriginal = value; }
		get { return m_iPriceOriginal; }
	}

	public int Mark
	{
		set { m_iMark = value; }
		get { return m_iMark; }
	}

	public string GoodsName
	{
		set { m_iGoodsName = value; }
		get { return m_iGoodsName; }
	}
}
