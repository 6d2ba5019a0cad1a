/*
 * Downloads the page at the given URL, encodes its text as UTF-8, and passes the bytes to the
 * native GetHash export, which fills a caller-allocated 20-byte buffer that is then returned as
 * text.
 */
using System;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace Shared.Services
{
	/// <summary>
	/// Accesses the web page hashing service through a native library.
	/// </summary>
	internal class WebPageHashingService : IWebPageHashingService
	{
		async public Task<string> GetHashCodeForWebPageUrlAsync(string webPageUrl)
		{
			using var httpClient = new HttpClient();
			var webPage = await httpClient.GetStringAsync(webPageUrl);
			var utf8Input = Encoding.UTF8.GetBytes(webPage);
			var hash = new byte[20];
			GetHash(utf8Input, (uint)utf8Input.Length, hash);

			// BitConverter writes two uppercase hex digits per byte joined by hyphens, so the 20
			// bytes become a 59-character string.
			return BitConverter.ToString(hash);
		}

		[DllImport("NativeCode.Android", EntryPoint = "GetHash")]
		extern static void GetHash([MarshalAs (UnmanagedType.LPArray)]byte[] utf8Input, uint length, [MarshalAs (UnmanagedType.LPArray)]byte[] buffer);
	}
}
