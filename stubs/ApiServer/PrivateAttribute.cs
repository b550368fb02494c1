// Stands in for the product's web API: marks a stored field the server reads (seed, uploads) but never sends back.
using System;

namespace ApiServer
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrivateAttribute : Attribute { }
}
