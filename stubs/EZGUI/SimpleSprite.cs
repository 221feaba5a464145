// Stand-in for the EZ GUI asset's SimpleSprite: a plain picture with a colour.
public class SimpleSprite : SpriteRoot
{
	internal override string Describe()
	{
		return "sprite, " + DescribeColor() + DescribeHidden();
	}
}
