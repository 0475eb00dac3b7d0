// Stand-in for the exhibitions web service (services/*.php on GeneralFunctions.domainName): the same routes
// and answer formats, computed from the tab-separated files in data/; other paths serve data/'s files.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ExhibitionService
{
	public static class Service
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		// dotnet run --project stubs/ExhibitionService --urls http://127.0.0.1:PORT
		public static void Main(string[] args) => Build(args).Run();

		// Started in-process on a free loopback port; answers with its base URL, "http://127.0.0.1:PORT/".
		public static string Start()
		{
			WebApplication app = Build(new[] { "--urls", "http://127.0.0.1:0" });
			app.Start();
			return app.Urls.First() + "/";
		}

		static WebApplication Build(string[] args)
		{
			WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
			builder.Logging.ClearProviders();
			WebApplication app = builder.Build();
			string data = Path.Combine(AppContext.BaseDirectory, "data");

			string[][] Rows(string file) => File.ReadAllLines(Path.Combine(data, file))
				.Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.Split('\t')).ToArray();
			string Field(HttpRequest r, string key) => r.HasFormContentType && r.Form.ContainsKey(key) ? r.Form[key].ToString() : r.Query[key].ToString();
			// Links in the data are relative to the service.
			string Absolute(HttpRequest r, string link) =>
				link == "null" || link.Contains("://") ? link : r.Scheme + "://" + r.Host + "/" + link;
			IResult Text(string s) => Results.Text(s, "text/plain; charset=utf-8");

			app.Map("/services/check4user.php", (HttpRequest r) =>
				Text(Rows("users.tsv").Any(u => u[3] == Field(r, "username")) ? "\uFEFFyes" : "\uFEFFno"));

			app.Map("/services/getExhibition.php", (HttpRequest r) => Text(Field(r, "cmd") switch
			{
				"1" => string.Concat(Rows("users.tsv").Select(u => string.Join("\t", u) + "#")),
				"2" => string.Concat(Rows("exhibitions.tsv").Where(e => e[4] == Field(r, "username"))
					.Select(e => string.Join("\t", e.Take(4)) + "#")),
				"3" => string.Concat(Rows("objects.tsv").Where(o => o[0] == Field(r, "collectionid")).Select(o =>
					string.Join("\t", o.Select((f, i) => i == 2 || i == 5 ? Absolute(r, f) : f)) + "#")),
				_ => string.Empty
			}));

			foreach (string source in new[] { "Europeana", "Google", "Synthesis" })
				app.Map("/services/imageCall" + source + ".php", (HttpRequest r) => Text(string.Concat(Rows("images.tsv")
					.Where(i => i[0] == source.ToLowerInvariant() && i[2].Contains(Field(r, "word"), StringComparison.OrdinalIgnoreCase))
					.Select(i => i[1] + "\t" + i[2] + "\t" + Absolute(r, i[3]) + "\n"))));

			app.Map("/services/imageCallUploaded.php", (HttpRequest r) =>
			{
				string folder = Path.Combine(data, "uploads", Field(r, "word"));
				string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray() : new string[0];
				return Text(string.Concat(files.Select((f, n) => n + "\t" + f + "\t" + Absolute(r, "uploads/" + Field(r, "word") + "/" + f) + "\n")));
			});

			app.Map("/services/proxy.php", async (HttpRequest r) =>
			{
				try
				{
					using HttpResponseMessage answer = await client.GetAsync(Field(r, "url"));
					byte[] body = await answer.Content.ReadAsByteArrayAsync();
					return answer.IsSuccessStatusCode
						? Results.Bytes(body, answer.Content.Headers.ContentType?.ToString() ?? "application/octet-stream")
						: Results.StatusCode((int)answer.StatusCode);
				}
				catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException || e is UriFormatException)
				{
					return Results.StatusCode(502);
				}
			});

			app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(data), ServeUnknownFileTypes = true });
			return app;
		}
	}
}
