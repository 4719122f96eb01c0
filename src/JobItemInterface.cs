// A mission start panel that marks when the player's gear falls short.
public interface JobItemInterface
{
	void setNotEnough(bool notEnough);
}
