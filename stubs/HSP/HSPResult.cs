// Stand-in for the HSP SDK's HSPResult: the result code of a platform call (0 is success).
public class HSPResult
{
	public const int SUCCESS = 0;
	/// <summary>A spend larger than the coin balance.</summary>
	public const int COIN_NOT_ENOUGH = 2001;
	/// <summary>A real-money purchase that was not paid.</summary>
	public const int PURCHASE_NOT_PAID = 2002;
	/// <summary>A message to someone who is not a LINE friend.</summary>
	public const int NOT_FRIEND = 2003;
	/// <summary>A member number the platform does not know.</summary>
	public const int UNKNOWN_MEMBER = 2004;

	readonly int _code;
	readonly string _detail;

	public HSPResult(int code) : this(code, "")
	{
	}

	public HSPResult(int code, string detail)
	{
		_code = code;
		_detail = detail;
	}

	public bool IsSuccess() { return SUCCESS == _code; }
	public int GetCode() { return _code; }

	public override string ToString()
	{
		return string.Format("HSPResult({0}{1})", _code, string.IsNullOrEmpty(_detail) ? "" : ": " + _detail);
	}
}
