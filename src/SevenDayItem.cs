/*
 * Data for a seven-day reward table. Each day has up to three goods, whose id and count are stored
 * encrypted with DESC_ and decrypted to int on read, giving 0 when the decrypted text does not
 * parse.
 */
using System;
public class SevenDayItem
{
    public int m_day;
    public int m_count;
    /// <summary>
    /// Holds a fixed three slots. m_count says how many of them were filled.
    /// </summary>
    public SevenDayGoodsItem[] m_goods = new SevenDayGoodsItem[3];
}

public class SevenDayGoodsItem
{
    private String m_goodsId;
    private String m_goodsNum;
    public SevenDayGoodsItem()
    {

    }

    public SevenDayGoodsItem(String goodsId,String goodsNum)
    {
        setGoodsId(goodsId);
        setGoodsNum(goodsNum);
    }

    public void setGoodsId(String id)
    {
        m_goodsId = DESC_.EncryptStaticData(id);
    }

    public int getGoodsId()
    {
        return Tools.getDecryptNumIntDefaultMin(m_goodsId);
    }

    public void setGoodsNum(String num)
    {
        m_goodsNum = DESC_.EncryptStaticData(num);
    }

    public int getGoodsNum()
    {
        return Tools.getDecryptNumIntDefaultMin(m_goodsNum);
    }
}
