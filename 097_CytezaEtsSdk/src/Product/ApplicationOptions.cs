using System;
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;
using DOMasterData = Cyteza.Ets.ObjectModel.MasterData;
using CytezaTypes = Cyteza.Ets.Common.Types;
using CytezaEnum = Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.Sdk.MasterData;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents the options of the application.
    /// </summary>
    public sealed class ApplicationOptions
    {
        DOProduct.ApplicationProgram _parent;

        internal ApplicationOptions(DOProduct.ApplicationProgram deagleObject)
        {
            _parent = deagleObject;
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether [legacy proxy communication objects].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy proxy communication objects]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyProxyCommunicationObjects
        {
            get { return _parent.ApplicationProgramOptions.LegacyProxyCommunicationObjects; }
        }

        /// <summary>
        /// Gets a value indicating whether [prefer partial download].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [prefer partial download]; otherwise, <c>false</c>.
        /// </value>
        public Boolean PreferPartialDownload
        {
            get { return _parent.ApplicationProgramOptions.PreferPartialDownload; }
        }

        /// <summary>
        /// Gets a value indicating whether [easy control mode style].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [easy control mode style]; otherwise, <c>false</c>.
        /// </value>
        public Boolean EasyControlModeStyle
        {
            get { return _parent.ApplicationProgramOptions.EasyControlModeStyle; }
        }

        /// <summary>
        /// Gets a value indicating whether [object table length always one].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [object table length always one]; otherwise, <c>false</c>.
        /// </value>
        public Boolean ObjectTableLengthAlwaysOne
        {
            get { return _parent.ApplicationProgramOptions.ObjectTableLengthAlwaysOne; }
        }

        /// <summary>
        /// Gets the text parameter encoding.
        /// </summary>
        /// <value>The text parameter encoding.</value>
        public String TextParameterEncoding
        {
            get { return _parent.ApplicationProgramOptions.TextParameterEncoding; }
        }

        /// <summary>
        /// Gets a value indicating whether [text parameter zero terminate].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [text parameter zero terminate]; otherwise, <c>false</c>.
        /// </value>
        public Boolean TextParameterZeroTerminate
        {
            get { return _parent.ApplicationProgramOptions.TextParameterZeroTerminate; }
        }

        /// <summary>
        /// Gets the parameter byte order.
        /// </summary>
        /// <value>The parameter byte order.</value>
        public String ParameterByteOrder
        {
            get { return _parent.ApplicationProgramOptions.ParameterByteOrder; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy no partial download].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy no partial download]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyNoPartialDownload
        {
            get { return _parent.ApplicationProgramOptions.LegacyNoPartialDownload; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy no memory write verify].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy no memory write verify]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyNoMemoryWriteVerify
        {
            get { return _parent.ApplicationProgramOptions.LegacyNoMemoryWriteVerify; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy no optimistic write].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy no optimistic write]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyNoOptimisticWrite
        {
            get { return _parent.ApplicationProgramOptions.LegacyNoOptimisticWrite; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy no property write errors].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy no property write errors]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyNoPropertyWriteErrors
        {
            get { return _parent.ApplicationProgramOptions.LegacyNoPropertyWriteErrors; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy no background download].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy no background download]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyNoBackgroundDownload
        {
            get { return _parent.ApplicationProgramOptions.LegacyNoBackgroundDownload; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy do not check manufacturer].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy do not check manufacturer]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyDoNotCheckManufacturer
        {
            get { return _parent.ApplicationProgramOptions.LegacyDoNotCheckManufacturer; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy always reload on co visibility change].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy always reload on co visibility change]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyAlwaysReloadOnCoVisibilityChange
        {
            get { return _parent.ApplicationProgramOptions.LegacyAlwaysReloadOnCoVisibilityChange; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy never reload on co visibility change].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy never reload on co visibility change]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyNeverReloadOnCoVisibilityChange
        {
            get { return _parent.ApplicationProgramOptions.LegacyNeverReloadOnCoVisibilityChange; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy no support of undo delete].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy no support of undo delete]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyNoSupportOfUndoDelete
        {
            get { return _parent.ApplicationProgramOptions.LegacyNoSupportOfUndoDelete; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy allow partial download on ap2 mismatch].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy allow partial download on ap2 mismatch]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyAllowPartialDownloadOnAp2Mismatch
        {
            get { return _parent.ApplicationProgramOptions.LegacyAllowPartialDownloadOnAp2Mismatch; }
        }

        /// <summary>
        /// Gets a value indicating whether [legacy keep object table gaps].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [legacy keep object table gaps]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LegacyKeepObjectTableGaps
        {
            get { return _parent.ApplicationProgramOptions.LegacyKeepObjectTableGaps; }
        }

        /// <summary>
        /// Gets a value indicating whether [device info ignore run state].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [device info ignore run state]; otherwise, <c>false</c>.
        /// </value>
        public Boolean DeviceInfoIgnoreRunState
        {
            get { return _parent.ApplicationProgramOptions.DeviceInfoIgnoreRunState; }
        }

        /// <summary>
        /// Gets a value indicating whether [device info ignore loaded state].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [device info ignore loaded state]; otherwise, <c>false</c>.
        /// </value>
        public Boolean DeviceInfoIgnoreLoadedState
        {
            get { return _parent.ApplicationProgramOptions.DeviceInfoIgnoreLoadedState; }
        }

        /// <summary>
        /// Gets a value indicating whether [device compare allow compatible manufacturer id].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [device compare allow compatible manufacturer id]; otherwise, <c>false</c>.
        /// </value>
        public Boolean DeviceCompareAllowCompatibleManufacturerId
        {
            get { return _parent.ApplicationProgramOptions.DeviceCompareAllowCompatibleManufacturerId; }
        }

        /// <summary>
        /// Gets a value indicating whether [partial download only visible parameters].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [partial download only visible parameters]; otherwise, <c>false</c>.
        /// </value>
        public Boolean PartialDownloadOnlyVisibleParameters
        {
            get { return _parent.ApplicationProgramOptions.PartialDownloadOnlyVisibleParameters; }
        }

        /// <summary>
        /// Gets a value indicating whether [line coupler0912 new programming style].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [line coupler0912 new programming style]; otherwise, <c>false</c>.
        /// </value>
        public Boolean LineCoupler0912NewProgrammingStyle
        {
            get { return _parent.ApplicationProgramOptions.LineCoupler0912NewProgrammingStyle; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ApplicationOptions"/> is comparable.
        /// </summary>
        /// <value><c>true</c> if comparable; otherwise, <c>false</c>.</value>
        public Boolean? Comparable
        {
            get { return _parent.ApplicationProgramOptions.Comparable; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ApplicationOptions"/> is reconstructable.
        /// </summary>
        /// <value><c>true</c> if reconstructable; otherwise, <c>false</c>.</value>
        public Boolean? Reconstructable
        {
            get { return _parent.ApplicationProgramOptions.Reconstructable; }
        }

        #endregion
    }
}
