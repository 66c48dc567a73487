using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// The tests share one started shop and its database: one class after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// A browser for the started shop: keeps the session cookie, follows redirects and posts a
	// page's form back with its hidden fields and current values, as Web Forms expects.
	public class Site
	{
		public const string Root = "http://127.0.0.1:8080/";
		readonly HttpClient client;
		public string Html = "";
		public Uri Url;

		public Site()
		{
			client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
			client.Timeout = TimeSpan.FromMinutes(3);
		}

		public string Get(string path)
		{
			return Read(client.GetAsync(new Uri(new Uri(Root), path)).Result);
		}

		// Posts the current page's form with the given field values and the named submit button
		// ("Name" for a submit button, "Name.x" style for an image button is added for "Name" too
		// when the page holds an image input of that name).
		public string Post(IDictionary<string, string> values, string button)
		{
			var form = Fields();
			foreach (var v in values) form[v.Key] = v.Value;
			if (button != null)
			{
				if (Regex.IsMatch(Html, "type=\"image\"[^>]*name=\"" + Regex.Escape(button) + "\"|name=\"" + Regex.Escape(button) + "\"[^>]*type=\"image\""))
				{
					form[button + ".x"] = "1";
					form[button + ".y"] = "1";
				}
				else form[button] = Value(button) ?? button;
			}
			var action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
			return Read(client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)).Result);
		}

		// Follows a __doPostBack link (event target and argument), as a DataGrid's link does.
		public string PostBack(string target, string argument)
		{
			return Post(new Dictionary<string, string> { { "__EVENTTARGET", target }, { "__EVENTARGUMENT", argument } }, null);
		}

		string Value(string name)
		{
			var m = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
			var v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
			return v.Success ? WebUtility.HtmlDecode(v.Groups[1].Value) : null;
		}

		Dictionary<string, string> Fields()
		{
			var form = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
			{
				var name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
				var type = Regex.Match(m.Value, "type=\"([^\"]*)\"").Groups[1].Value;
				if (name == "" || type == "submit" || type == "image" || type == "button" || type == "file") continue;
				if ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")) continue;
				var v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
				form[name] = v.Success ? WebUtility.HtmlDecode(v.Groups[1].Value) : (type == "checkbox" ? "on" : "");
			}
			foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
			{
				var o = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
				if (!o.Success) o = Regex.Match(m.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
				if (o.Success) form[m.Groups[1].Value] = WebUtility.HtmlDecode(o.Groups[1].Value + o.Groups[2].Value);
			}
			foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
				form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
			return form;
		}

		string Read(HttpResponseMessage response)
		{
			Url = response.RequestMessage.RequestUri;
			Html = response.Content.ReadAsStringAsync().Result;
			return Html;
		}
	}
}
