/*
 * Describes protocol commands through attributes: a [Cmd] on a Command subclass carries its id,
 * reply type, description and error flag, and the Command base constructor copies them into
 * read-only properties when the subclass is created. It also declares the callbacks that take an
 * error code and an optional reply.
 */
using System;
using System.Reflection;

namespace Basic.Net.Protocol
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class CmdAttribute : Attribute
    {
        public readonly int code;
        public readonly Type resultType;
        public readonly string desc;
        public readonly bool showError;

        public CmdAttribute(int code, Type resultType, string desc, bool showError = true)
        {
            this.code = code;
            this.resultType = resultType;
            this.desc = desc;
            this.showError = showError;
        }

        /// <summary>
        /// For commands with no reply type: resultType becomes null.
        /// </summary>
        public CmdAttribute(int code, string desc, bool showError = true) : this(code, null, desc, showError) { }
    }

    public class Command
    {
        protected int _code;
        protected Type _resultType;
        protected string _desc;
        protected bool _showError = true;

        public Command()
        {
            // GetType() is the concrete subclass, so each subclass reads its own attribute. A
            // subclass without one keeps code 0, resultType and desc null, and showError true.
            var attr = GetType().GetCustomAttribute<CmdAttribute>(false);
            if (attr != null)
            {
                _code = attr.code;
                _resultType = attr.resultType;
                _desc = attr.desc;
                _showError = attr.showError;
            }
        }

        public int code { get { return _code; } }
        public Type resultType { get { return _resultType; } }
        public string desc { get { return _desc; } }
        public bool showError { get { return _showError; } }
    }

    public delegate void PtAction(int errCode);

    /// <summary>
    /// Because down is optional, a caller can invoke the delegate with only the error code, and the
    /// handler then gets default(T).
    /// </summary>
    public delegate void PtAction<T>(int errCode, T down = default(T));

    public enum GlobalError
    {
        NONE = 0,
    }
}
