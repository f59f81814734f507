/*
 * Declares two marker attributes: one gives a class, struct or enum a contract name and namespace,
 * the other flags a field or property, optionally as required.
 */
using System;

namespace CoreTypes {
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false, AllowMultiple = false)]
  public sealed class DataContractAttribute: Attribute {
    public string Name { get ; set ; }
    public string Namespace { get ; set ; }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
  public sealed class DataMemberAttribute: Attribute {
    public bool IsRequired { get ; set ; }
  }
}
