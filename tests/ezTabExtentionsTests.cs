/*
 * Checks the tab extensions against two small pages on disk: the constructor writes them and loads
 * the first, and each test finds, clicks or touches elements there. The click and touch tests pass
 * only if the wrapper waits out the background load that the stub tab starts on navigation.
 */
using System;
using System.IO;
using System.Linq;
using ezZPExtentions;
using ezZPExtentions.Exeptions;
using Xunit;
using ZennoLab.CommandCenter;

namespace ezZPExtentions.Tests
{
	public class ezTabExtentionsTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts on a fresh tab showing
		/// first.html.
		/// </summary>
		readonly Tab tab = new Tab();

		public ezTabExtentionsTests()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;
			// The bold text lies inside the link, so clicking it follows the link only through the
			// stub's ancestor lookup; the two paragraphs are matches 0 and 1.
			File.WriteAllText(Path.Combine(folder, "first.html"), "<a href='second.html'><b>Next</b></a><p>one</p><p>two</p>");
			File.WriteAllText(Path.Combine(folder, "second.html"), "<h1>Second</h1>");
			// The file URI makes the stub read the page from disk and is the base that resolves
			// second.html.
			string first = new Uri(Path.Combine(folder, "first.html")).AbsoluteUri;
			tab.NavigateWait(first, 0);
		}

		[Fact]
		public void NavigateWaitLoadsThePage()
		{
			Assert.Equal("one", tab.FindElementByXPath("//p", 0).InnerText);
		}

		[Fact]
		public void TouchWaitFollowsTheLink()
		{
			tab.TouchWait(tab.FindElementByXPath("//b", 0), 0);
			Assert.Equal("Second", tab.FindElementByXPath("//h1", 0).InnerText);
		}

		[Fact]
		public void ClickWaitFollowsTheLink()
		{
			tab.FindElementByXPath("//b", 0).ClickWait(tab, 0);
			Assert.Equal("Second", tab.FindElementByXPath("//h1", 0).InnerText);
		}

		[Fact]
		public void FindElementByXPathWaitOrExGivesTheFirstMatch()
		{
			Assert.Equal("one", tab.FindElementByXPathWaitOrEx("//p", "paragraph", 1).InnerText);
		}

		[Fact]
		public void FindElementsByXPathWaitOrExGivesTheMatchAtTheNumber()
		{
			Assert.Equal("two", tab.FindElementsByXPathWaitOrEx("//p", 1, "paragraph", 1).InnerText);
		}

		[Fact]
		public void FindElementsByXPathWaitOrExGivesAllMatches()
		{
			Assert.Equal(new[] { "one", "two" }, tab.FindElementsByXPathWaitOrEx("//p", "paragraphs", 1).Select(element => element.InnerText));
		}

		[Fact]
		public void MissingElementsThrow()
		{
			ezExtentionsElementExeption missing = Assert.Throws<ezExtentionsElementExeption>(() => tab.FindElementByXPathWaitOrEx("//h1", "title", 1));
			Assert.Equal("Эллемент \"title\" не был найден. (//h1)", missing.Message);
			// Number 2 is past both paragraphs, so this throws.
			Assert.Throws<ezExtentionsElementExeption>(() => tab.FindElementsByXPathWaitOrEx("//p", 2, "paragraph", 1));
			ezExtentionsElementExeption none = Assert.Throws<ezExtentionsElementExeption>(() => tab.FindElementsByXPathWaitOrEx("//h1", "titles", 1));
			Assert.Equal("Эллементы \"titles\" не были найдены. (//h1)", none.Message);
			// Without a try the search never runs, even for an element that is there.
			Assert.Throws<ezExtentionsElementExeption>(() => tab.FindElementByXPathWaitOrEx("//p", "paragraph", 0));
		}
	}
}
