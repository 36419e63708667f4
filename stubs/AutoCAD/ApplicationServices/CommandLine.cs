// Stand-in for AutoCAD's command line (Autodesk.AutoCAD.ApplicationServices): the input queue that commands and prompts read, the loaded commands and what is written; the hooks of the host program and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>
    /// The command line. Input is read as in an AutoCAD script: a space or a newline ends an answer,
    /// an empty answer is Enter, the first word is a command name and the prompts of that command take
    /// the next words. Text sent by Document.SendStringToExecute runs when the current command ends.
    /// </summary>
    public static class CommandLine
    {
        static readonly StringBuilder input = new StringBuilder(), sent = new StringBuilder(), log = new StringBuilder();
        static readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        static int busy;

        /// <summary>True: a prompt that finds no answer waits for more input, pumping window messages.
        /// False (the default): no more answers is the end of input, and the prompt is cancelled.</summary>
        public static bool WaitForInput { get; set; }

        /// <summary>Everything written to the command line so far (prompts, answers, messages).</summary>
        public static string Text
        {
            get { lock (log) return log.ToString(); }
        }

        /// <summary>Raised with each piece of text written to the command line.</summary>
        public static event Action<string> Written;

        /// <summary>The default context menus added by Application.AddDefaultContextMenuExtension.</summary>
        public static List<ContextMenuExtension> ContextMenus { get; } = new List<ContextMenuExtension>();

        /// <summary>Appends text to the input queue (any thread).</summary>
        public static void Input(string text)
        {
            lock (input) input.Append(text.Replace("\r", ""));
        }

        /// <summary>Registers the [CommandMethod] commands of the assembly and calls Initialize on its IExtensionApplication classes.</summary>
        public static void Load(Assembly assembly)
        {
            foreach (Type t in assembly.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
                    foreach (CommandMethodAttribute a in m.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                        commands[a.GlobalName] = m;
            foreach (Type t in assembly.GetTypes())
                if (t.IsClass && !t.IsAbstract && typeof(IExtensionApplication).IsAssignableFrom(t))
                    ((IExtensionApplication)Activator.CreateInstance(t)).Initialize();
        }

        /// <summary>Runs the commands in the input queue, one after another, until no complete word is left.
        /// Does nothing while a command runs or a prompt waits.</summary>
        public static void Run()
        {
            if (busy > 0)
                return;
            busy++;
            try
            {
                string name;
                while ((name = Next(false)) != null)
                    if (name.Length > 0)
                        Execute(name);
            }
            finally
            {
                busy--;
            }
        }

        static void Execute(string name)
        {
            Write("\nCommand: " + name);
            MethodInfo m;
            if (!commands.TryGetValue(name, out m))
            {
                Write("\nUnknown command \"" + name.ToUpperInvariant() + "\".");
                return;
            }
            try
            {
                object target = null;
                if (!m.IsStatic && !instances.TryGetValue(m.DeclaringType, out target))
                    instances[m.DeclaringType] = target = Activator.CreateInstance(m.DeclaringType);
                m.Invoke(target, null);
            }
            catch (System.Exception e)
            {
                Write("\n" + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        /// <summary>Takes the next answer (without its ending space or newline). At the start of a command
        /// the sent text is put first. Returns null when no answer is there: at once for a command name,
        /// for a prompt only at the end of input.</summary>
        internal static string Next(bool prompt)
        {
            while (true)
            {
                lock (input)
                {
                    if (!prompt && sent.Length > 0)
                    {
                        input.Insert(0, sent.ToString());
                        sent.Clear();
                    }
                    string s = input.ToString();
                    int i = s.IndexOfAny(new[] { ' ', '\n' });
                    if (i >= 0 || (!WaitForInput && s.Length > 0))
                    {
                        input.Remove(0, i < 0 ? s.Length : i + 1);
                        return i < 0 ? s : s.Substring(0, i);
                    }
                    if (!prompt || !WaitForInput)
                        return null;
                }
                busy++;
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
                busy--;
            }
        }

        /// <summary>Queues text to run when the current command ends (Document.SendStringToExecute).</summary>
        internal static void Send(string text)
        {
            lock (input) sent.Append(text.Replace("\r", ""));
        }

        /// <summary>Writes text to the command line and to standard output.</summary>
        internal static void Write(string text)
        {
            lock (log) log.Append(text);
            Console.Write(text);
            Console.Out.Flush();
            Written?.Invoke(text);
        }
    }
}
