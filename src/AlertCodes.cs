// ShowMessage button modes.
public enum AlertCodes
{
	confirm = 1
}
