/*
 * Supplies markup with an object of a given type from one shared static resolver.
 */
using System;
using System.Windows.Markup;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
  public class DISource : MarkupExtension
  {
    public static Func<Type, object> Resolver { get; set; }

    public Type Type { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      // Yields null while Resolver is unset.
      return Resolver?.Invoke(Type);
    }
  }
}
