/// <summary>
/// One kill-task award: an id, a leftType, up to four KeyValueStruct items, and a limit and item
/// count. Both counts are stored via EncryptStaticData; the limit is read back with the DefaultMax
/// Tools helper and the item count with the DefaultMin one.
/// </summary>
public class KillTaskAwardStruct{
	public int m_id;
	
	public KeyValueStruct[] m_award = new KeyValueStruct[4];
	
	public int m_leftType;
	private string m_limitNum;

	private string m_goodsNum;
	
	public KillTaskAwardStruct(){
		
	}
	public void setLimitNum(string num){
		m_limitNum = DESC_.EncryptStaticData (num);
	}
	public int getLimitNum(){
		return Tools.getDecryptNumIntDefaultMax (m_limitNum);
	}
	public void setGoodsNum(string num){
		m_goodsNum = DESC_.EncryptStaticData (num);
	}
	public int getGoodsNum(){
		return Tools.getDecryptNumIntDefaultMin (m_goodsNum);
	}
}
