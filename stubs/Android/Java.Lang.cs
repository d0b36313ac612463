// Stand-in for Java.Lang (Mono.Android binding): the Java object base, Integer and exceptions.
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject
    {
        public Object() { }
        protected Object(IntPtr javaReference, JniHandleOwnership transfer) { }
        /// <summary>
        /// Always IntPtr.Zero, since no Java peer exists. In Mono.Android a live bound object has a
        /// JNI handle.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }

        // A string stored where a Java object is expected (View.Tag = "..."), as java.lang.String.
        public static implicit operator Object(string value) => value == null ? null : new Napis(value);
        public static explicit operator int(Object value) =>
            value is Integer liczba ? liczba.Wartosc : throw new InvalidCastException($"{value?.GetType().Name ?? "null"} is not java.lang.Integer");

        private sealed class Napis : Object
        {
            private readonly string tekst;
            public Napis(string tekst) { this.tekst = tekst; }
            public override string ToString() => tekst;
        }
    }

    public sealed class Integer : Object
    {
        internal readonly int Wartosc;
        public Integer(int value) { Wartosc = value; }
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, Throwable cause) : base(message, cause) { }
        /// <summary>
        /// Java's Throwable(cause) takes cause.toString(), class name included, as its message, but
        /// here only the cause's Message is used.
        /// </summary>
        public Throwable(Throwable cause) : base(cause?.Message, cause) { }
        protected Throwable(IntPtr javaReference, JniHandleOwnership transfer) { }
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, Throwable cause) : base(message, cause) { }
        public Exception(Throwable cause) : base(cause) { }
        protected Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, Throwable cause) : base(message, cause) { }
        public RuntimeException(Throwable cause) : base(cause) { }
        protected RuntimeException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
