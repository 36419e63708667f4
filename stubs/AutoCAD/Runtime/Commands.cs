// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.Runtime): the attribute that names a command and the interface of a loadable application.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>Marks a method as the command of that name (matched in any case).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }

    /// <summary>An application whose Initialize runs when its assembly is loaded.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
