using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DescargaMasiva
{
    /// <summary>
    /// Lee las cookies que el control WebBrowser guarda en WinINet para una URL.
    /// </summary>
    public static class CookieReader
    {
        const int INTERNET_COOKIE_HTTPONLY = 0x2000;

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool InternetGetCookieEx(string pchURL, string pchCookieName, StringBuilder pchCookieData, ref uint pcchCookieData, int dwFlags, IntPtr lpReserved);

        public static string GetCookie(string url)
        {
            uint size = 256;
            StringBuilder cookieData = new StringBuilder((int)size);
            if (!InternetGetCookieEx(url, null, cookieData, ref size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
            {
                // El búfer es pequeño: WinINet indica el tamaño necesario.
                cookieData = new StringBuilder((int)size);
                if (!InternetGetCookieEx(url, null, cookieData, ref size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
                {
                    return null;
                }
            }
            return cookieData.ToString();
        }
    }
}
