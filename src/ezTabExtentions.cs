using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ezZPExtentions.Exeptions;
using ZennoLab.CommandCenter;

namespace ezZPExtentions
{
	public static class ezTabExtentions
	{
		/// <summary>
		/// Перейти по ссылке и дождатьсязагрузки
		/// </summary>
		/// <param name="tab">Вкладка ZennoPoster</param>
		/// <param name="url">Ссылка</param>
		/// <param name="waitTimeMls">Таймаут после загрузки</param>
		/// <param name="refferer">Реферер</param>
		public static void NavigateWait(this Tab tab, string url, int waitTimeMls, string refferer = "")
		{
			tab.Navigate(url, refferer);
			// Only waits when the tab reports loading right after the action; a load that starts
			// later is not awaited.
			if (tab.IsBusy) tab.WaitDownloading();
			// The pause runs even when no loading was detected, so the total delay is at least
			// waitTimeMls.
			Thread.Sleep(waitTimeMls);
		}

		/// <summary>
		/// нажать по элементу и дождатьсязагрузки
		/// </summary>
		/// <param name="tab">Вкладка ZennoPoster</param>
		/// <param name="htmlElement">Эллемент, по которому требуется нажать</param>
		/// <param name="waitMls">Таймаут после загрузки</param>
		public static void TouchWait(this Tab tab, HtmlElement htmlElement, int waitMls)
		{
			tab.Touch.Touch(htmlElement);
			if (tab.IsBusy) tab.WaitDownloading();
			Thread.Sleep(waitMls);
		}

		/// <summary>
		/// Манипулятор нажатия по элементу без ожидания его наличия и доступности
		/// </summary>
		/// <param name="htmlElement">Элемент, на который требуется нажать</param>
		/// <param name="tab">Вкладка</param>
		/// <param name="waitMls">Таймаут после нажатия</param>
		public static void ClickWait(this HtmlElement htmlElement,Tab tab, int waitMls)
		{
			htmlElement.Click();
			if (tab.IsBusy) tab.WaitDownloading();
			Thread.Sleep(waitMls);
		}

		/// <summary>
		/// Получить элемент по xpath, ожидать его появления, при необходимости вызвать ошибку.
		/// </summary>
		/// <param name="tab">Вкладка</param>
		/// <param name="xpath">xpath</param>
		/// <param name="elementName">Имя искомого элемента</param>
		/// <param name="waitSec">Время ожидания</param>
		public static HtmlElement FindElementByXPathWaitOrEx(this Tab tab,string xpath, string elementName, int waitSec)
		{
			HtmlElement element = null;
			// Polls once per attempt with a 1000 ms pause, so waitSec is both the attempt count
			// and roughly the seconds waited; zero or negative throws at once without searching.
			for (int i = 0; i < waitSec; i++)
			{
				// The second argument 0 takes the first match; a missing element comes back as a
				// void element, not null, so IsVoid is the test.
				element = tab.FindElementByXPath(xpath,0);
				if (!element.IsVoid)
				{
					return element;
				}
				Thread.Sleep(1000);
			}
			// The message carries both the readable name and the XPath so a failure log shows what
			// was sought and how.
			throw new ezExtentionsElementExeption($"Эллемент \"{elementName}\" не был найден. ({xpath})");
		}


		/// <summary>
		/// Получить элементы по xpath, ожидать появления, при необходимости вызвать ошибку.
		/// </summary>
		/// <param name="tab">Вкладка</param>
		/// <param name="xpath">XPath</param>
		/// <param name="elementNum">Порядковый номер</param>
		/// <param name="elementName">Имя искомых элементов</param>
		/// <param name="waitSec">Время ожидания</param>
		public static HtmlElement FindElementsByXPathWaitOrEx(this Tab tab, string xpath, int elementNum, string elementName, int waitSec)
		{
			HtmlElement htmlElement = null;
			for (int i = 0; i < waitSec; i++)
			{
				List<HtmlElement> found = tab.FindElementsByXPath(xpath).ToList();
				// An index outside the current match count is not an error here; it is retried
				// until the attempts run out.
				if (elementNum >= 0 && elementNum < found.Count)
				{
					htmlElement = found[elementNum];
					if (!htmlElement.IsVoid)
					{
						return htmlElement;
					}
				}
				Thread.Sleep(1000);
			}
			throw new ezExtentionsElementExeption($"Эллемент \"{elementName}\" не был найден. ({xpath})");
		}
		/// <summary>
		/// Получить элементы по xpath, ожидать появления, при необходимости вызвать ошибку.
		/// </summary>
		/// <param name="tab">Вкладка</param>
		/// <param name="xpath">XPath</param>
		/// <param name="elementsName">Имя искомых элементов</param>
		/// <param name="waitSec">Время ожидания</param>
		public static List<HtmlElement> FindElementsByXPathWaitOrEx(this Tab tab, string xpath, string elementsName, int waitSec)
		{
			List<HtmlElement> elements = null;
			for (int i = 0; i < waitSec; i++)
			{
				elements = tab.FindElementsByXPath(xpath).ToList();
				// An empty list means not found yet; the first non-empty result is returned as is,
				// whatever its size.
				if (elements.Count != 0)
				{
					return elements;
				}
				Thread.Sleep(1000);
			}
			throw new ezExtentionsElementExeption($"Эллементы \"{elementsName}\" не были найдены. ({xpath})");
		}
	}
}
