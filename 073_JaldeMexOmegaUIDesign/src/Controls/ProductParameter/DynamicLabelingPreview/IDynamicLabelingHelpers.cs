/*
 * Declares lookups that read a typed value from a list of BusParameter entries by parameter id.
 * The value types are int, string, icon bytes, and the DynamicLabeling indication, icon colour and
 * channel indication. It also converts an icon colour to a System.Drawing brush and an icon id to
 * a System.Drawing point.
 */
using System.Collections.Generic;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.DynamicLabelingPreview
{
    public interface IDynamicLabelingHelpers
    {
        int GetParamaterIntValue(List<BusParameter> generalParameters, string parameterId);
        string GetParamaterStringValue(List<BusParameter> generalParameters, string parameterId);
        DynamicLabeling.IndicationType GetParamaterIndicationValue(List<BusParameter> generalParameters, string parameterId);

        byte[] GetParamaterIconValue(List<BusParameter> generalParameters, string parameterId);


        DynamicLabeling.IconColor GetParamaterIconColorValue(List<BusParameter> generalParameters, string parameterId);

        /// <summary>
        /// Only this lookup returns a nullable type, so it alone can report a missing value without
        /// a sentinel.
        /// </summary>
        DynamicLabeling.ChannelIndicationType? GetParamaterChannelIndicationValue(List<BusParameter> generalParameters, string parameterId);

        System.Drawing.Brush IconColorToBrush(DynamicLabeling.IconColor iconColor);

        /// <summary>
        /// The result is a System.Drawing point, not a WPF Point, even though it is named a
        /// transform.
        /// </summary>
        System.Drawing.Point GetIconContentTransform(int iconId);
    }
}
