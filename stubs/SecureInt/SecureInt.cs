// Stand-in for the SecureMe anti-cheat int (global SecureInt struct, plus the SecureMe namespace): a small
// replacement that behaves exactly as an int.
public struct SecureInt
{
	readonly int value;

	SecureInt(int value)
	{
		this.value = value;
	}

	public static implicit operator SecureInt(int value)
	{
		return new SecureInt(value);
	}

	public static implicit operator int(SecureInt secure)
	{
		return secure.value;
	}

	public override string ToString()
	{
		return value.ToString();
	}

	public override bool Equals(object obj)
	{
		return obj is SecureInt && ((SecureInt)obj).value == value;
	}

	public override int GetHashCode()
	{
		return value;
	}
}

namespace SecureMe
{
	/// <summary>Only here so that `using SecureMe;` resolves; SecureInt itself is global, as the code uses it.</summary>
	public static class SecureMeNamespace
	{
	}
}
