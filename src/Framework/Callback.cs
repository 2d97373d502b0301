/*
 * Delegate types for callbacks with no argument or one, and one-argument predicates.
 */
namespace Framework
{
    public delegate void Callback();

    public delegate void Callback<T>(T arg);

    public delegate void VoidDelegate<T>(T arg);

    public delegate bool BoolDelegate<T>(T arg);
}
