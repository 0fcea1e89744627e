// Stand-in for the host program's assembly ZennoLab.CommandCenter, which can't be had here.
// It holds only what ezZPExtentions calls: a tab that really loads pages (file: from disk,
// http/https over HttpClient) and answers XPath on them through HtmlAgilityPack.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace ZennoLab.CommandCenter
{
	public class Tab
	{
		static readonly HttpClient client = new HttpClient();
		Task load = Task.CompletedTask;
		HtmlDocument document = new HtmlDocument();
		internal string url;

		public TouchEmulation Touch { get; } = new TouchEmulation();

		public bool IsBusy
		{
			get { return !load.IsCompleted; }
		}

		/// <summary>
		/// Starts loading the page in the background and returns at once.
		/// </summary>
		public void Navigate(string url, string referrer)
		{
			load = Task.Run(() => Load(url, referrer));
		}

		async Task Load(string address, string referrer)
		{
			Uri uri = new Uri(address);
			string html;
			if (uri.IsFile)
			{
				html = File.ReadAllText(uri.LocalPath);
			}
			else
			{
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, uri);
				if (!string.IsNullOrEmpty(referrer)) request.Headers.Referrer = new Uri(referrer);
				html = await (await client.SendAsync(request)).Content.ReadAsStringAsync();
			}
			HtmlDocument page = new HtmlDocument();
			page.LoadHtml(html);
			document = page;
			url = uri.AbsoluteUri;
		}

		public void WaitDownloading()
		{
			load.Wait();
		}

		/// <summary>
		/// The match at that number on the last loaded page, or a void element.
		/// </summary>
		public HtmlElement FindElementByXPath(string xpath, int number)
		{
			return FindElementsByXPath(xpath).ElementAtOrDefault(number) ?? new HtmlElement(this, null);
		}

		public IEnumerable<HtmlElement> FindElementsByXPath(string xpath)
		{
			IEnumerable<HtmlNode> nodes = document.DocumentNode.SelectNodes(xpath) ?? Enumerable.Empty<HtmlNode>();
			return nodes.Select(node => new HtmlElement(this, node)).ToList();
		}
	}

	/// <summary>
	/// The tab's touch input; a touch does what a click does.
	/// </summary>
	public class TouchEmulation
	{
		public void Touch(HtmlElement element)
		{
			element.Click();
		}
	}

	public class HtmlElement
	{
		readonly Tab tab;
		readonly HtmlNode node;

		internal HtmlElement(Tab tab, HtmlNode node)
		{
			this.tab = tab;
			this.node = node;
		}

		public bool IsVoid
		{
			get { return node == null; }
		}

		public string InnerText
		{
			get { return node == null ? "" : node.InnerText; }
		}

		/// <summary>
		/// Inside an &lt;a href&gt; it navigates the tab to that link, with the current page as referrer; elsewhere it does nothing.
		/// </summary>
		public void Click()
		{
			HtmlNode link = node?.AncestorsAndSelf("a").FirstOrDefault(a => a.Attributes["href"] != null);
			if (link == null) return;
			string href = HtmlEntity.DeEntitize(link.GetAttributeValue("href", ""));
			tab.Navigate(new Uri(new Uri(tab.url), href).AbsoluteUri, tab.url);
		}
	}
}
