using System;

namespace TelreRo.Common
{
    /// <summary>
    /// A license key for one product. A key is Full when it has 9 digits, begins with the digits of
    /// the product id, and its last digit is the Luhn check digit of the product id's digits
    /// followed by the key's first 8 digits. An empty key is Uninitialized, any other key Invalid.
    /// </summary>
    public class License
    {
        private string keyValue = string.Empty;
        private int productId;
        private bool demo;

        public License(string key, int productId)
        {
            this.productId = productId;
            this.KeyValue = key;
        }

        /// <summary>
        /// The demo license that LicenseManager hands out when no valid key is saved.
        /// </summary>
        internal License(int productId)
        {
            this.productId = productId;
            this.demo = true;
        }

        /// <summary>
        /// Setting text that holds anything but the digits 0 to 9 throws FormatException and keeps
        /// the former key.
        /// </summary>
        public string KeyValue
        {
            get { return keyValue; }
            set
            {
                foreach (char c in value)
                {
                    if (c < '0' || c > '9')
                    {
                        throw new FormatException("The key may only contain the digits 0 to 9.");
                    }
                }
                keyValue = value;
                demo = false;
            }
        }

        public LicenseType Type
        {
            get
            {
                if (demo)
                    return LicenseType.Demo;
                if (keyValue.Length == 0)
                    return LicenseType.Uninitialized;

                string product = productId.ToString();
                if (keyValue.Length == 9 && keyValue.StartsWith(product)
                    && keyValue[8] - '0' == luhnCheckDigit(product + keyValue.Substring(0, 8)))
                {
                    return LicenseType.Full;
                }
                return LicenseType.Invalid;
            }
        }

        private static int luhnCheckDigit(string digits)
        {
            int sum = 0;
            bool doubleIt = true;
            for (int i = digits.Length - 1; i >= 0; i--)
            {
                int d = digits[i] - '0';
                if (doubleIt)
                {
                    d *= 2;
                    if (d > 9)
                        d -= 9;
                }
                sum += d;
                doubleIt = !doubleIt;
            }
            return (10 - sum % 10) % 10;
        }
    }
}
