using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Attribute used to annotate methods that will be called from native code.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    /// <summary>
    /// The type used to handle the callback.
    /// </summary>
    /// <param name="type">Type.</param>
    public MonoPInvokeCallbackAttribute(System.Type type) {}
}
