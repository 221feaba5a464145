/// <summary>
/// Five comparison operators: less, more, equal, and both or-equal forms.
/// </summary>
public enum StatComparision
{
	Less,
	More,
	Equal,
	LessEqual,
	MoreEqual
};
