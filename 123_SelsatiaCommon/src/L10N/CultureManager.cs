#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Selsatia.Common.Core.Extension;

#endregion

namespace Selsatia.Common.L10N
{
    #region CultureEventArgs

    /// <summary>
    /// Event arguments for a culture switch.
    /// </summary>
    public sealed class CultureEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CultureEventArgs" /> class.
        /// </summary>
        public CultureEventArgs(CultureInfo culture, CultureInfo previousCulture = null)
        {
            this.Culture = culture;
            this.PreviousCulture = previousCulture;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets the <see cref="CultureInfo" /> that is now used.
        /// </summary>
        public CultureInfo Culture { get; private set; }

        /// <summary>
        /// Gets the <see cref="CultureInfo" /> that was used before the change.
        /// </summary>
        public CultureInfo PreviousCulture { get; private set; }
        #endregion
    }
    #endregion

    #region CultureManager

    /// <summary>
    /// Culture manager reference implementation.
    /// </summary>
    public sealed class CultureManager
    {
        #region Properties
        private static CultureManager item;

        private IList<CultureInfo> availableCultures;
        private ReadOnlyDictionary<int, CultureInfo> cultureIdentifiers;
        private IResourceProvider localizationProvider;
        private CultureInfo defaultCulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="CultureManager" /> class.
        /// </summary>
        private CultureManager()
        {
            this.availableCultures = new List<CultureInfo>() { CultureInfo.InvariantCulture };
            this.defaultCulture = CultureInfo.GetCultureInfo("en-US");
        }

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static CultureManager Item
        {
            get 
            {
                if (item == null)
                {
                    item = new CultureManager();
                }

                return CultureManager.item; 
            }
        }

        /// <summary>
        /// List of cultures available.
        /// </summary>
        public IList<CultureInfo> AvailableCultures
        {
            get
            {
                return this.availableCultures;
            }

            set
            {
                if (this.availableCultures != value)
                {
                    this.availableCultures = value;
                    this.cultureIdentifiers = null;
                }
            }
        }

        /// <summary>
        /// Gets a dictionary containing all available <see cref="CultureInfo" />s using the LCID as key. <c>Null</c> if <see cref="AvailableCultures" /> is
        /// <c>null</c>.
        /// </summary>
        /// <value>The culture identifiers.</value>
        public ReadOnlyDictionary<int, CultureInfo> CultureIdentifiers
        {
            get
            {
                if (this.cultureIdentifiers == null && this.availableCultures != null)
                {
                    var dictionary = this.AvailableCultures.ToDictionary(k => k.LCID, v => v);
                    this.cultureIdentifiers = new ReadOnlyDictionary<int, CultureInfo>(dictionary);
                }

                return this.cultureIdentifiers;
            }

            set 
            {
                this.cultureIdentifiers = value;
            }
        }

        /// <summary>
        /// The current culture.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get
            {
                return CultureInfo.CurrentCulture;
            }
            set
            {
                if (!CultureInfo.CurrentCulture.Equals(value))
                {
                    var previousCulture = CultureInfo.CurrentCulture;

                    Thread.CurrentThread.CurrentCulture = value;
                    Thread.CurrentThread.CurrentUICulture = value;

                    this.LoadResources(value);

                    this.NotifyCultureChanged(value, previousCulture);
                }
            }
        }

        /// <summary>
        /// Default culture.
        /// </summary>
        public CultureInfo DefaultCulture
        {
            get
            {
                return this.defaultCulture;
            }

            set
            {
                if (!this.defaultCulture.Equals(value))
                {
                    this.defaultCulture = value;
                    if (this.localizationProvider != null)
                    {
                        this.localizationProvider.DefaultCulture = this.defaultCulture;
                    }
                }
            }
        }

        /// <summary>
        /// Resource provider.
        /// </summary>
        public IResourceProvider LocalizationProvider
        {
            get
            {
                return this.localizationProvider;
            }

            set
            {
                if (this.localizationProvider != value)
                {
                    this.localizationProvider = value;
                    this.LoadResources(this.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Set a log delgate.
        /// </summary>
        public Action<string, string, Exception> Log
        {
            get; set;
        }
        #endregion

        #region Events

        /// <summary>
        /// Fires when the culture changed.
        /// </summary>
        public event Action<CultureEventArgs> CultureChanged;
        private void NotifyCultureChanged(CultureInfo culture, CultureInfo previousCulture)
        {
            var handler = this.CultureChanged;
            if (handler != null)
            {
                handler(new CultureEventArgs(culture, previousCulture));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resolves the translated key string value to the defined type.
        /// </summary>
        /// <typeparam name="T">The data type, e.g. string, int, bool, ...</typeparam>
        /// <param name="key">The key used to translate.</param>
        /// <returns>The resolved value depending on the type and content.
        /// or <code>null</code> if the type cannot be resolved.</returns>
        public T Get<T>(string key)
        {
            if (this.localizationProvider == null)
            {
                return default(T);
            }

            return this.localizationProvider.Get<T>(key);
        }

        /// <summary>
        /// Resolves the translated key string value to its string equivalent representation depending on the content.
        /// </summary>
        /// <param name="key">The key used to translate.</param>
        /// <returns>The resolved value depending on the type and content.
        /// or <code>null</code> if the type cannot be resolved.</returns>
        public string GetString(string key)
        {
            return this.Get<string>(key);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            if (this.CultureChanged != null)
            {
                foreach (var d in this.CultureChanged.GetInvocationList())
                {
                    var del = d as Action<CultureEventArgs>;
                    this.CultureChanged -= del;
                }
            }
        }

        /// <summary>
        /// Set current culture by using the culture name.
        /// </summary>
        /// <param name="name">Current culture name.</param>
        public void SetCulture(string name)
        {
            this.SetCulture(name, 0);
        }

        /// <summary>
        /// Set the current culture by using the culture LCID.
        /// </summary>
        /// <param name="lcid">The culture LCId.</param>
        public void SetCulture(int lcid)
        {
            this.SetCulture(null, lcid);
        }

        /// <summary>
        /// Set the current culture by name or LCID.
        /// </summary>
        /// <param name="name">The new UI culture string.</param>
        /// <param name="lcid">The culture LCID used when no name is given.</param>
        private void SetCulture(string name, int lcid)
        {
            var culture = (CultureInfo)null;
            var availabilityCheck = true;

            try
            {
                if (!string.IsNullOrEmpty(name))
                {
                    culture = int.TryParse(name, out lcid) ? CultureInfo.GetCultureInfo(lcid) : CultureInfo.GetCultureInfo(name);
                }
                else if (lcid > 0)
                {
                    if (this.cultureIdentifiers.IsNotNullOrEmpty())
                    {
                        availabilityCheck = !this.cultureIdentifiers.TryGetValue(lcid, out culture);
                    }
                    else
                    {
                        culture = CultureInfo.GetCultureInfo(lcid);
                    }
                }

                this.SetCulture(culture, availabilityCheck);
            }
            catch (CultureNotFoundException e)
            {
                if (this.Log != null)
                {
                    var c = culture != null ? culture.Name : name != null ? name : lcid.ToString();
                    this.Log(typeof(CultureManager).FullName, string.Format("Locale [{0}] not supported.", c), e);
                }
            }
        }

        /// <summary>
        /// Sets the current display culture.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <param name="availabilityCheck">Specifies whether the culture availability shall be checked or not.</param>
        private void SetCulture(CultureInfo culture, bool availabilityCheck = true)
        {
            if (culture == null || (availabilityCheck && !this.AvailableCultures.Contains(culture)))
            {
                throw new CultureNotFoundException();
            }

            this.CurrentCulture = culture;
        }

        /// <summary>
        /// Loads the resources of the given culture.
        /// </summary>
        private void LoadResources(CultureInfo culture)
        {
            if (this.localizationProvider != null)
                this.localizationProvider.Load(culture);
        }
        #endregion
    }
    #endregion
}
