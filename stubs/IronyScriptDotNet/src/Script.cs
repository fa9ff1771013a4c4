// Stand-in for Script.NET (namespace ScriptNET, assembly IronyScriptDotNet), which no package registry
// serves. It holds only what Bramero.Vision.Lib calls: Script.Compile, Script.Context.SetItem and
// Script.Execute, used to evaluate the condition scripts "return <condition>;" of a form's AdminWhere
// and UserWhere. The condition is evaluated by the DynamicExpresso.Core interpreter, with the context
// items as its variables.
using System;
using System.Collections.Generic;
using DynamicExpresso;

namespace ScriptNET
{
    /// <summary>The variables a script sees.</summary>
    public partial interface IScriptContext
    {
        void SetItem(string id, object value);
    }

    internal class ScriptContext : IScriptContext
    {
        internal readonly Dictionary<string, object> Items = new Dictionary<string, object>();

        public void SetItem(string id, object value)
        {
            Items[id] = value;
        }
    }

    public partial class Script
    {
        private readonly string pCode;
        private readonly ScriptContext pContext = new ScriptContext();

        private Script(string code)
        {
            pCode = code;
        }

        /// <summary>The script "return &lt;expression&gt;;" (or the bare expression), ready to run.</summary>
        public static Script Compile(string code)
        {
            return new Script(code);
        }

        public IScriptContext Context
        {
            get { return pContext; }
        }

        /// <summary>The value of the returned expression, with the context items as variables.</summary>
        public object Execute()
        {
            string expression = pCode.Trim();
            if (expression.StartsWith("return ", StringComparison.Ordinal))
                expression = expression.Substring("return ".Length);
            expression = expression.Trim().TrimEnd(';');

            Interpreter interpreter = new Interpreter();
            foreach (KeyValuePair<string, object> item in pContext.Items)
                interpreter.SetVariable(item.Key, item.Value, item.Value == null ? typeof(object) : item.Value.GetType());
            return interpreter.Eval(expression);
        }
    }
}
