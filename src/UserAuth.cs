using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UserAuth
{
    public static class UserAuth
    {
        private static readonly SortedList<int, StringBuilder> buffers = new SortedList<int, StringBuilder>();
        private static int nth = -1;

        public static string Auth(int n)
        {
            string result = "";
            string url = buffers[n].ToString();
            buffers.Remove(n);
            // Handles restart at 0 once every buffer is freed, so a freed number can be handed out
            // again.
            if (buffers.Count == 0)
            {
                nth = -1;
            }
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp(url);
            // Any failure leaves result empty.
            try
            {
                using (StreamReader streamReader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                }
            }
            catch
            {
            }
            httpWebRequest.Abort();
            return result;
        }
        public static int Init()
        {
            // checked throws OverflowException instead of wrapping to a negative key past
            // int.MaxValue.
            int key = nth = checked(nth + 1);
            buffers.Add(key, new StringBuilder());
            return key;
        }
        public static void Append(int n, string s)
        {
            buffers[n].Append(s);
        }
    }
}
