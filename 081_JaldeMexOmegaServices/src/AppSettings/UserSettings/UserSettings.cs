/*
 * Defines the data kept in the encrypted user profile file: an Infos root that holds a Token, a
 * Profile and a last-connection time. The types only hold data for Newtonsoft.Json and have no
 * logic beyond constructor defaults. User serializes Infos when it saves and deserializes it when
 * it loads. The defaults are non-null strings and empty arrays, so a fresh Infos can be saved and
 * read back with no null checks.
 */
namespace JaldeMex.Omega.Services.AppSettings.UserSettings
{
    public class Infos
    {
        /// <summary>
        /// Both fields are created here, so Token and Profile are non-null after construction.
        /// Deserializing can still set them to null when the JSON holds null for them.
        /// </summary>
        private Token token = new Token();
        private Profile profile = new Profile();

        public Token Token
        {
            get { return this.token; }
            set { this.token = value; }
        }

        public Profile Profile
        {
            get { return this.profile; }
            set { this.profile = value; }
        }

        private int lastConnection;

        /// <summary>
        /// Unix time in whole seconds, set by User.SaveToFile on every save. It stays 0 until the
        /// first save.
        /// </summary>
        public int LastConnection
        {
            get { return this.lastConnection; }
            set { this.lastConnection = value; }
        }
    }

    /// <summary>
    /// Each value can be reached both through a public field and through a public property.
    /// Newtonsoft.Json serializes public fields and properties by default, so each value is written
    /// twice, for example under "_email" and "Email". On reading, both keys set the same field, and
    /// the one that comes later in the JSON wins.
    /// </summary>
    public class Profile
    {
        public string _id;

        public string _email;

        public string _firstName;

        public string _lastName;

        public string _companyName;

        public string _partnerId;

        public string _country;

        public string _jobFunction;

        public string _preferredLanguage;

        public string _redirectUrl;

        public string _creationDate;

        public string _street;

        public string _addInfoAddress;

        public string _localityName;

        public string _postalCode;

        public string _prefComEmail;

        public string _cell;

        public string _phone;

        public string _clientId;

        public string _addressLine1;

        public string _addressLine2;

        public string _city;

        public string _zipcode;

        public string _emailOptIn;

        public string _phoneNumber1;

        public string _phoneNumber2;

        public string _userPictureUrl;

        public string _state;

        public SocialIdentities[] _socialIdentities;

        public string[] _userAttributes;

        public string[] _applications;

        public string[] _userAccess;

        /// <summary>
        /// The properties below only forward to the public fields above, with no checks, so null
        /// can be assigned through either one.
        /// </summary>
        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string Email
        {
            get { return this._email; }
            set { this._email = value; }
        }

        public string FirstName
        {
            get { return this._firstName; }
            set { this._firstName = value; }
        }

        public string LastName
        {
            get { return this._lastName; }
            set { this._lastName = value; }
        }

        public string CompanyName
        {
            get { return this._companyName; }
            set { this._companyName = value; }
        }

        public string PartnerId
        {
            get { return this._partnerId; }
            set { this._partnerId = value; }
        }

        public string Country
        {
            get { return this._country; }
            set { this._country = value; }
        }

        public string JobFunction
        {
            get { return this._jobFunction; }
            set { this._jobFunction = value; }
        }

        public string PreferredLanguage
        {
            get { return this._preferredLanguage; }
            set { this._preferredLanguage = value; }
        }

        public string RedirectUrl
        {
            get { return this._redirectUrl; }
            set { this._redirectUrl = value; }
        }

        public string CreationDate
        {
            get { return this._creationDate; }
            set { this._creationDate = value; }
        }

        public string Street
        {
            get { return this._street; }
            set { this._street = value; }
        }

        public string AddInfoAddress
        {
            get { return this._addInfoAddress; }
            set { this._addInfoAddress = value; }
        }

        public string LocalityName
        {
            get { return this._localityName; }
            set { this._localityName = value; }
        }

        public string PostalCode
        {
            get { return this._postalCode; }
            set { this._postalCode = value; }
        }

        public string PrefComEmail
        {
            get { return this._prefComEmail; }
            set { this._prefComEmail = value; }
        }

        public string Cell
        {
            get { return this._cell; }
            set { this._cell = value; }
        }

        public string Phone
        {
            get { return this._phone; }
            set { this._phone = value; }
        }

        public string ClientId
        {
            get { return this._clientId; }
            set { this._clientId = value; }
        }

        public string AddressLine1
        {
            get { return this._addressLine1; }
            set { this._addressLine1 = value; }
        }

        public string AddressLine2
        {
            get { return this._addressLine2; }
            set { this._addressLine2 = value; }
        }

        public string City
        {
            get { return this._city; }
            set { this._city = value; }
        }

        public string Zipcode
        {
            get { return this._zipcode; }
            set { this._zipcode = value; }
        }

        public string EmailOptIn
        {
            get { return this._emailOptIn; }
            set { this._emailOptIn = value; }
        }

        public string PhoneNumber1
        {
            get { return this._phoneNumber1; }
            set { this._phoneNumber1 = value; }
        }

        public string PhoneNumber2
        {
            get { return this._phoneNumber2; }
            set { this._phoneNumber2 = value; }
        }

        public string UserPictureUrl
        {
            get { return this._userPictureUrl; }
            set { this._userPictureUrl = value; }
        }

        public string State
        {
            get { return this._state; }
            set { this._state = value; }
        }

        public SocialIdentities[] SocialIdentities
        {
            get { return this._socialIdentities; }
            set { this._socialIdentities = value; }
        }

        public string[] UserAttributes
        {
            get { return this._userAttributes; }
            set { this._userAttributes = value; }
        }

        public string[] Applications
        {
            get { return this._applications; }
            set { this._applications = value; }
        }

        public string[] UserAccess
        {
            get { return this._userAccess; }
            set { this._userAccess = value; }
        }

        /// <summary>
        /// Id, FirstName and LastName default to "none", and every other string defaults to empty.
        /// The four arrays start with zero length, so they can be enumerated without a null check
        /// unless the loaded JSON holds null.
        /// </summary>
        public Profile()
        {
            Id = "none";
            Email = "";
            FirstName = "none";
            LastName = "none";
            CompanyName = "";
            PartnerId = "";
            Country = "";
            JobFunction = "";
            PreferredLanguage = "";
            RedirectUrl = "";
            CreationDate = "";
            Street = "";
            AddInfoAddress = "";
            LocalityName = "";
            PostalCode = "";
            PrefComEmail = "";
            Cell = "";
            Phone = "";
            ClientId = "";
            AddressLine1 = "";
            AddressLine2 = "";
            City = "";
            Zipcode = "";
            EmailOptIn = "";
            PhoneNumber1 = "";
            PhoneNumber2 = "";
            UserPictureUrl = "";
            State = "";
            this.SocialIdentities = new SocialIdentities[0];
            this.UserAttributes = new string[0];
            this.Applications = new string[0];
            this.UserAccess = new string[0];
        }
    };

    /// <summary>
    /// One linked external identity. Its fields are private and are not serialized, so its JSON
    /// keys are the lower-case property names providerName, providerUserId and userPictureUrl.
    /// </summary>
    public class SocialIdentities
    {
        private string _providerName = "";
        private string _providerUserId = "";
        private string _userPictureUrl = "";

        public string providerName
        {
            get { return this._providerName; }
            set { this._providerName = value; }
        }

        public string providerUserId
        {
            get { return this._providerUserId; }
            set { this._providerUserId = value; }
        }

        public string userPictureUrl
        {
            get { return this._userPictureUrl; }
            set { this._userPictureUrl = value; }
        }
    }

    /// <summary>
    /// Every token value is a string, Expires_in included. Newtonsoft.Json matches names without
    /// regard to case when reading, so keys such as access_token also fill Access_token.
    /// </summary>
    public class Token
    {
        private string _access_token;

        private string _token_type;

        private string _expires_in;

        private string _refresh_token;

        public string Access_token
        {
            get { return this._access_token; }
            set { this._access_token = value; }
        }

        public string Token_type
        {
            get { return this._token_type; }
            set { this._token_type = value; }
        }

        public string Expires_in
        {
            get { return this._expires_in; }
            set { this._expires_in = value; }
        }

        public string Refresh_token
        {
            get { return this._refresh_token; }
            set { this._refresh_token = value; }
        }

        /// <summary>
        /// Empty strings rather than null, so a default Token is written with empty values.
        /// </summary>
        public Token()
        {
            Access_token = "";
            Token_type = "";
            Expires_in = "";
            Refresh_token = "";
        }
    }
}
