// Stand-in for Boo.Lang.Runtime, the runtime that UnityScript compiled to C# calls: only what the
// game's scripts use.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>The + of a string and any value: concatenation.</summary>
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }
    }
}
