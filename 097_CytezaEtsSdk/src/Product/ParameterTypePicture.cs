/*
 * Wraps a picture parameter type from the object model. HorizontalAlignment is read through on
 * every call. Baggage is looked up once among the wrappers of Parent.Parent.Baggages and then
 * cached.
 */
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.ObjectModel;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    public class ParameterTypePicture : ParameterType
    {
        #region Fields

        private Baggage _baggage;

        #endregion

        #region Constructors

        internal ParameterTypePicture(Cyteza.Ets.ObjectModel.Product.ParameterType deagleObject, ParameterTypeCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        #endregion

        #region Properties

        public Baggage Baggage
        {
            get
            {
                if (_baggage == null)
                {
                    // Matches by object identity with the picture's own baggage reference. If no
                    // wrapper matches, the field stays null and the scan runs again on the next
                    // read.
                    _baggage = Parent.Parent.Baggages
                        .Where(baggage => ReferenceEquals(baggage.DeagleObject,
                            ((Cyteza.Ets.ObjectModel.Product.ParameterTypePicture)DeagleObject).Baggage)).FirstOrDefault();
                }

                return _baggage;
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return ((Cyteza.Ets.ObjectModel.Product.ParameterTypePicture) DeagleObject).HorizontalAlignment;
            }
        }

        #endregion
    }
}
