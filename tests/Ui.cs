/*
 * Shared plumbing for the UI tests: a base class whose timer answers modal dialogs while a test
 * pumps Windows messages, reflection helpers that read private fields, call private methods and
 * reach the settings, capture of console output, and a lazily started local HTTP server. Parallel
 * runs are turned off because the dialog timer, console redirection, JSInvoker.Instance and the
 * static Site state are all process-wide. Dispose stops the timer, disposes every open form,
 * clears JSInvoker's OnJSCall and pumps for 100 ms so queued messages run before the next test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenroTor;
using FenroTor.Browser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of the tests: runs windows' messages, reaches private parts, closes what a test opened.</summary>
public class UiTest : IDisposable
{
    /// <summary>
    /// Public, non-public, instance and static members together, so reflection also finds private
    /// members; Field adds DeclaredOnly to search one type at a time.
    /// </summary>
    protected static readonly BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>What each message box said, in order; each is answered with Answer.</summary>
    protected readonly List<string> MessageBoxes = new List<string>();
    protected DialogResult Answer = DialogResult.OK;
    /// <summary>Acts on each other modal dialog, as its user would.</summary>
    protected Action<Form> OnDialog = dialog => dialog.Close();
    /// <summary>
    /// A Windows Forms timer ticks only while messages are being processed, that is inside Pump or
    /// a modal dialog's own message loop, checking every 50 ms.
    /// </summary>
    private readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };

    protected UiTest()
    {
        closer.Tick += delegate
        {
            // ToArray takes a snapshot because answering or closing a form changes
            // Application.OpenForms during the loop.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
            {
                // Message boxes are recognised by runtime type name; their text comes from the
                // private msgbox_text field.
                if (box.GetType().Name != "MessageBoxForm")
                {
                    OnDialog(box);
                    continue;
                }
                MessageBoxes.Add(Field<string>(box, "msgbox_text"));
                // Setting DialogResult on a modal form ends its modal loop, so ShowDialog returns
                // Answer to the code under test.
                box.DialogResult = Answer;
            }
        };
        closer.Start();
    }

    public virtual void Dispose()
    {
        closer.Dispose();
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
        // Clears the handler on the shared JSInvoker instance so one test's handler cannot receive
        // another test's calls.
        typeof(JSInvoker).GetField("OnJSCall", Any).SetValue(JSInvoker.Instance, null);
        Pump(() => false, 100);
    }

    /// <summary>Runs the messages until the condition holds or the time is up; returns the condition.</summary>
    protected static bool Pump(Func<bool> until, int ms = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        // The condition is checked before each round; each round processes queued messages, then
        // sleeps 10 ms, so ms = 100 gives roughly ten rounds.
        while (!until() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        // Checked once more so a condition that became true in the last round still counts.
        return until();
    }

    protected static T Field<T>(object target, string name)
    {
        // GetField on a derived type does not return private fields declared on a base class, so
        // the walk goes up the base types.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(name, Any | BindingFlags.DeclaredOnly);
            if (field != null) return (T)field.GetValue(target);
        }
        throw new MissingFieldException(name);
    }

    protected static object Call(object target, string method, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(method, Any).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Unwraps the reflection wrapper so tests see the exception the method itself threw.
            throw e.InnerException;
        }
    }

    /// <summary>The program's settings (Properties.Settings.Default).</summary>
    protected static ApplicationSettingsBase Settings
    {
        get
        {
            // Found by name in MainForm's assembly and read through its static Default property.
            return (ApplicationSettingsBase)typeof(MainForm).Assembly
                .GetType("FenroTor.Properties.Settings").GetProperty("Default").GetValue(null, null);
        }
    }

    /// <summary>What the action wrote to standard output (calls to the Flash movie, scripts sent to pages).</summary>
    protected static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so a throwing action does not leave Console.Out redirected for
            // later tests.
            Console.SetOut(old);
        }
        return output.ToString();
    }

    /// <summary>A panel call from the Flash movie, as MainForm reads it.</summary>
    protected static string FlashCall(string context)
    {
        // The context is HTML-encoded so characters such as < or quotes cannot break the XML, for
        // example "a<b" becomes "a&lt;b".
        return "<invoke name=\"call\" type=\"flash\"><arguments><string>" + WebUtility.HtmlEncode(context) + "</string></arguments></invoke>";
    }
}

/// <summary>Pages served from this machine: "/name" is a page titled "name"; Files holds other answers.</summary>
public sealed class Site
{
    /// <summary>
    /// Keyed by path without the leading slash, for example "component.dll"; static, so entries
    /// persist across tests.
    /// </summary>
    public static readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
    private static Site instance;
    private readonly HttpListener listener = new HttpListener();
    public readonly string Root;

    public static Site Instance
    {
        get { return instance ?? (instance = new Site()); }
    }

    private Site()
    {
        // Random.Next excludes its upper bound, so the port lies in 20000–59999.
        int port = new Random().Next(20000, 60000);
        Root = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Root);
        listener.Start();
        // A background thread, so the blocking server loop does not keep the test process alive.
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url(string path) { return Root + path; }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = listener.GetContext();
            // Drops the leading slash: "/missing" becomes "missing".
            string path = context.Request.Url.AbsolutePath.Substring(1);
            byte[] body;
            if (!Files.TryGetValue(path, out body))
            {
                if (path.StartsWith("missing")) context.Response.StatusCode = 404;
                // The title is the unescaped path, so "/a%20b" gives a page titled "a b";
                // "missing…" paths still get this body along with the 404.
                body = Encoding.UTF8.GetBytes("<html><head><title>" + Uri.UnescapeDataString(path) + "</title></head></html>");
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
