/*
 * Attribute whose constructor takes a `Type` and stores nothing; it only marks what it is applied
 * to.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {

    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
