/*
 * Converts a string each way between simplified and traditional forms; its ASCII part must come
 * back unchanged.
 */
using Synolia.Class;
using Xunit;

public class CodeConverTest
{
	[Fact]
	public void GBtoBIG()
	{
		Assert.Equal("簡體中文國家 abc", new CodeConver().GBtoBIG("简体中文国家 abc"));
	}

	[Fact]
	public void BIGtoGB()
	{
		Assert.Equal("简体中文国家 abc", new CodeConver().BIGtoGB("簡體中文國家 abc"));
	}
}
