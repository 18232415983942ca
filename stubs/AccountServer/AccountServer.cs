// Plain stand-in for the game's account HTTP server (not the real server): it answers the six
// UserAccountSys calls for one user kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class AccountServer
{
    static string nick;
    static string phone;
    static string realName;
    static string card;
    static string password;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
        Start(port);
        Console.WriteLine("Account server stand-in listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Clears the user, starts listening on 127.0.0.1:port and answers requests on a
    /// background thread until the returned listener is stopped.</summary>
    public static HttpListener Start(int port)
    {
        nick = null;
        phone = null;
        realName = null;
        card = null;
        password = null;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Thread thread = new Thread(() => Serve(listener));
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    static void Serve(HttpListener listener)
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return; // The listener was stopped.
            }
            try
            {
                Answer(context);
            }
            catch (Exception)
            {
                // A client that went away; keep serving the others.
            }
        }
    }

    static void Answer(HttpListenerContext context)
    {
        string body;
        using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            body = reader.ReadToEnd();
        Dictionary<string, object> data = Handle(HttpUtility.ParseQueryString(body));
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["status"] = data == null ? 1 : 0;
        reply["data"] = data ?? new Dictionary<string, object>();
        byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
        context.Response.StatusCode = 200;
        context.Response.ContentType = "application/json";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    // Returns the reply's data on success, or null on failure.
    static Dictionary<string, object> Handle(NameValueCollection form)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        switch (form["subid"])
        {
            case "11":
                data["tel"] = phone != null ? 1 : 0;
                data["card"] = realName != null ? 1 : 0;
                return data;
            case "5":
                if (!Has(form, "unick"))
                    return null;
                nick = form["unick"];
                data["unick"] = nick;
                data["bonus"] = new object[0];
                return data;
            case "7":
                if (!Has(form, "utel"))
                    return null;
                phone = form["utel"];
                data["utel"] = phone;
                return data;
            case "8":
                if (!Has(form, "utname") || !Has(form, "ucard"))
                    return null;
                realName = form["utname"];
                card = form["ucard"];
                data["utname"] = realName;
                data["ucard"] = card;
                return data;
            case "9":
                if (!Has(form, "upwd") || !Has(form, "urepwd") || !Has(form, "uold") || form["upwd"] != form["urepwd"])
                    return null;
                password = form["upwd"];
                data["upwd"] = password;
                return data;
            case "10":
                if (!Has(form, "utel"))
                    return null;
                phone = null;
                data["utel"] = form["utel"];
                return data;
            default:
                return null;
        }
    }

    static bool Has(NameValueCollection form, string field)
    {
        return !string.IsNullOrEmpty(form[field]);
    }
}
