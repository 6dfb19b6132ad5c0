// Stand-in for the L# (CLRSharp) script runtime: the members that CSharpRoot names, over
// Mono.Cecil (modules loaded from a dll stream) and reflection (assemblies searched). The game
// calls LSharpDLL.LSharpInterface as compiled code, so this runtime interprets nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace CLRSharp
{
    public interface ICLRSharp_Logger
    {
        void Log(string str);
        void Log_Error(string str);
        void Log_Warning(string str);
    }

    public interface ICLRType
    {
        string Name { get; }
    }

    public interface IMethod
    {
    }

    /// <summary>A type known to the environment: a loaded module's type or a searched assembly's.</summary>
    public class CLRType : ICLRType
    {
        public CLRType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class CLRSharp_Environment
    {
        private readonly ICLRSharp_Logger logger;
        private readonly List<Assembly> assemblies = new List<Assembly>();
        private readonly List<ModuleDefinition> modules = new List<ModuleDefinition>();
        private readonly Dictionary<string, ICLRType> types = new Dictionary<string, ICLRType>();

        public CLRSharp_Environment(ICLRSharp_Logger logger)
        {
            this.logger = logger;
        }

        public void AddSerachAssembly(Assembly assembly)
        {
            assemblies.Add(assembly);
        }

        public void LoadModule(Stream dll, Stream pdb, ISymbolReaderProvider symbols)
        {
            ReaderParameters parameters = new ReaderParameters { ReadSymbols = pdb != null, SymbolStream = pdb, SymbolReaderProvider = symbols };
            ModuleDefinition module = ModuleDefinition.ReadModule(dll, parameters);
            modules.Add(module);
            logger.Log("L# module " + module.Name + ": " + module.Types.Count + " types");
        }

        public ICLRType GetType(string fullName)
        {
            if (types.TryGetValue(fullName, out ICLRType known))
            {
                return known;
            }
            foreach (ModuleDefinition m in modules)
            {
                if (m.GetType(fullName) != null)
                {
                    return types[fullName] = new CLRType(fullName);
                }
            }
            foreach (Assembly a in assemblies)
            {
                if (a.GetType(fullName) != null)
                {
                    return types[fullName] = new CLRType(fullName);
                }
            }
            logger.Log_Warning("L# type not found: " + fullName);
            return null;
        }

        public ICLRType GetType(Type type)
        {
            if (!types.TryGetValue(type.FullName, out ICLRType known))
            {
                known = types[type.FullName] = new CLRType(type.FullName);
            }
            return known;
        }
    }

    public class ThreadContext
    {
        public ThreadContext(CLRSharp_Environment environment)
        {
            Environment = environment;
        }

        public CLRSharp_Environment Environment { get; private set; }
    }

    /// <summary>Makes a delegate of a registered type; one tool for each parameter shape.</summary>
    public interface IDelegate_BindTool
    {
    }

    public class Delegate_BindTool : IDelegate_BindTool
    {
    }

    public class Delegate_BindTool<T> : IDelegate_BindTool
    {
    }

    public class Delegate_BindTool<T1, T2> : IDelegate_BindTool
    {
    }

    public static class Delegate_Binder
    {
        private static readonly Dictionary<Type, IDelegate_BindTool> binds = new Dictionary<Type, IDelegate_BindTool>();

        public static void RegBind(Type delegateType, IDelegate_BindTool tool)
        {
            binds[delegateType] = tool;
        }
    }
}
