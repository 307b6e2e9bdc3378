using System;

namespace UltraWave_Suite
{
    /// <summary>
    /// The program's own exception: the message of the failure with the class and the method
    /// where it was caught.
    /// </summary>
    public class SDTException : Exception
    {
        private string _Module = string.Empty;
        private string _Function = string.Empty;

        public SDTException(string Message, string Module, string Function)
            : base(Message)
        {
            _Module = Module;
            _Function = Function;
        }

        public string Module
        {
            get { return _Module; }
        }

        public string Function
        {
            get { return _Function; }
        }
    }

    /// <summary>
    /// The same exception under the product's other name.
    /// </summary>
    public class GARRALIAException : SDTException
    {
        public GARRALIAException(string Message, string Module, string Function)
            : base(Message, Module, Function)
        {
        }
    }
}
