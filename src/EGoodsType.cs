// 0-based goods ids (icon index; getGoods takes them + 1).
public enum EGoodsType
{
	Jin = 5,
	Yin = 6
}
