using UnityEngine;
using System.Net;
using System.IO;

/// <summary>
/// Returns true only if the Google home page answers with a 2xx status and its first 80 characters
/// contain "schema.org/WebPage". The call blocks the calling thread until the response arrives or
/// the timeouts expire.
/// </summary>
public class Script_CheckInternet : MonoBehaviour {
    public static bool beginCheck()
    {
        string HtmlText = checkInternet();

        if (HtmlText == string.Empty)
        {
            return false;
        }
        
        if (!HtmlText.Contains("schema.org/WebPage"))
        {
            return false;
        }
        
        return true;
    }
    
    private static string checkInternet()
    {
        string HtmlText = string.Empty;

        //HttpWebRequest - derived from WebRequest
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://www.google.com");

        // Both timeouts are in milliseconds: up to 5 s for the response and 5 s for the read.
        request.Timeout = 5000;
        request.ReadWriteTimeout = 5000;

        //using block is equivalent to calling Dispose in a finally block,
        //which ensures the object is always disposed.
        try
        {
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                //true if the response code is 200-299  
                bool isSuccess = (int)response.StatusCode < 299 && (int)response.StatusCode >= 200;

                if (isSuccess)
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document feel free to 
                        //adjust (probably stay under 300) 
                        char[] cs = new char[80];
                        // A short read leaves the remaining slots as '\0', and those are still
                        // appended.
                        sr.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            HtmlText += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            // Any exception, such as a timeout or a DNS failure, gives an empty string, which
            // beginCheck reports as offline.
            return string.Empty;
        }

        return HtmlText;
    }
}
