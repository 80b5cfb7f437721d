/*
 * Collects a PIN of up to four digits, one digit at a time, and calls the supplied callback once
 * four digits are held. Callers can remove the last digit, reset the entry or show it masked.
 */
namespace hs_client_quad_email
{
    class CPIN
    {
        public delegate void DelegateOnPIN(string _pin);

        private DelegateOnPIN myOnPIN;
        private string _pin = "";
        public string pin { get { return _pin; } }

        public CPIN(DelegateOnPIN _onPIN)
        {
            myOnPIN = _onPIN;
        }

        /// <summary>
        /// Digits past the fourth are dropped, but each call made while four are held calls the
        /// callback again. So digits 1, 2, 3, 4 fire it once, and a fifth call fires it again with
        /// 1234.
        /// </summary>
        public void AddDigit(string _digit)
        {
            if (pin.Length < 4)
            {
                _pin += _digit;
            }
            if (pin.Length == 4)
            {
                if (myOnPIN != null)
                {
                    myOnPIN(pin);
                }
            }
        }

        public void Delete()
        {
            if (_pin.Length > 0)
            {
                _pin = _pin.Substring(0, _pin.Length - 1);
            }
        }

        public void Clear()
        {
            _pin = "";
        }

        /// <summary>
        /// Returns one asterisk per digit held, so three digits give ***.
        /// </summary>
        public override string ToString()
        {
            string tmp = "";
            for (int i = 0; i < pin.Length; i++)
            {
                tmp += "*";
            }
            return tmp;
        }

        public bool IsComplete()
        {
            return (pin.Length == 4);
        }
    }
}
