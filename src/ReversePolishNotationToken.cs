/// <summary>
/// Holds one token of an expression in postfix form: an int Value, a string TokenValue and the
/// token's type. Each shorter constructor chains to the full one and sets the unused value to 0 or
/// null.
/// </summary>
public class ReversePolishNotationToken
{
	public ReversePolishNotationToken() {
	}

	public ReversePolishNotationToken(TokenType tokenValueType) : this(0, null, tokenValueType) {
	}

	public ReversePolishNotationToken(int value, TokenType tokenValueType) : this(value, null, tokenValueType) {
	}

	public ReversePolishNotationToken(string tokenValue, TokenType tokenValueType) : this(0, tokenValue, tokenValueType) {
	}

	public ReversePolishNotationToken(int value, string tokenValue, TokenType tokenValueType) {
		Value = value;
		TokenValue = tokenValue;
		TokenValueType = tokenValueType;
	}

	public int Value;

	public string TokenValue;

	public TokenType TokenValueType;
}
