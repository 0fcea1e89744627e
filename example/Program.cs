using System;
using ezZPExtentions.Exeptions;
using ZennoLab.CommandCenter;

namespace ezZPExtentions.Example
{
	class Program
	{
		/// <summary>
		/// Opens args[0], prints every match of the XPath args[1], follows the first link and prints the first match there.
		/// </summary>
		static int Main(string[] args)
		{
			Tab tab = new Tab();
			try
			{
				tab.NavigateWait(args[0], 500);
				foreach (HtmlElement element in tab.FindElementsByXPathWaitOrEx(args[1], "XPath", 3))
				{
					Console.WriteLine(element.InnerText);
				}
				tab.FindElementByXPathWaitOrEx("//a", "link", 3).ClickWait(tab, 500);
				Console.WriteLine(tab.FindElementsByXPathWaitOrEx(args[1], 0, "XPath", 3).InnerText);
				return 0;
			}
			catch (ezExtentionsElementExeption exeption)
			{
				Console.Error.WriteLine(exeption.Message);
				return 1;
			}
		}
	}
}
