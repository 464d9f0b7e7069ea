/// <summary>
/// Kinds of formula token: literals, arithmetic, comparison and logical operators, and parentheses.
/// </summary>
public enum TokenType
{
	None,
	Number,
	Constant,
	Plus,
	Minus,
	Multiply,
	Divide,
	Exponent,
	UnaryMinus,
	Enum,
	Flag,
	LeftParenthesis,
	RightParenthesis,
	Equals,
	NotEquals,
	Less,
	LessOrEqual,
	Greater,
	GreaterOrEqual,
	And,
	Or,
	Not
}
