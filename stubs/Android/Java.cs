// Stand-in for the Java side of Mono.Android (Java.Lang, Java.IO, Java.Net): only what the app
// calls. Java.IO and Java.Net are imported by the app but give it nothing.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public interface ICharSequence
    {
    }

    public class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }
    }
}

namespace Java.IO
{
    internal class Placeholder
    {
    }
}

namespace Java.Net
{
    internal class Placeholder
    {
    }
}
