using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    /// <summary>
    /// Provides methods for handling registration of applications.
    /// </summary>
    /// <remarks>
    /// This class handles registrations of applications based on the
    /// application info like its name, etc.
    /// </remarks>
    internal static class RegHelper
    {
        /// <summary>
        /// Gets a value specifying whether the application is registered or not.
        /// </summary>
        public static bool IsRegistered
        {
            get
            {
                RegInfo info = GetRegistrationData();
                if (info == null)
                {
                    return false;
                }

                return CheckRegistationInfo(info);
                
            }
        }

        /// <summary>
        /// Determines whether specified regitration information is correct or not.
        /// </summary>
        /// <param name="ri">Registration information.</param>
        /// <returns><b>True</b> only if registration information is correct.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="ri"/> is <b>null</b>.</exception>
        public static bool CheckRegistationInfo(RegInfo ri)
        {
            if (ri == null)
            {
                throw new ArgumentNullException("ri");
            }

            // The serial must equal the lowercase 40-character hex SHA-1 of the email followed by
            // the product name, compared case-sensitively.
            string serialBase = ri.Email + Application.ProductName;
            return (GetHash(serialBase) == ri.Serial);
        }

        /// <summary>
        /// Gets a value specifying whether the application is over in its trial time or not.
        /// </summary>
        public static bool IsTrialExpired
        {
            get
            {
                RegistryKey key = GetRegInfoKey();
                if (key == null)
                {
                    // Without a usable key the trial never expires.
                    return false;
                }

                // Read the recent activation date ticker.
                string tickerString = null;
                DateTime startTime = DateTime.Now;
                try
                {
                    tickerString = key.GetValue(TickerValueName) as string;
                    if (tickerString != null)
                    {
                        // A malformed ticker makes Parse throw; the empty catch then leaves
                        // startTime at now, so the trial counts as just started.
                        long tick = long.Parse(tickerString);
                        startTime = new DateTime(tick);
                    }
                    else
                    {
                        // If there is no ticker, that means this is the first
                        // activation.
                        key.SetValue(TickerValueName, startTime.Ticks.ToString());
                    }
                }
                catch { }

                // Check trial period.

                // We assume if there is any error above, we are still in trial period.
                if (startTime > DateTime.Now)
                {
                    // A stored start time later than the current clock counts as expired, not as
                    // still in trial.
                    return true;
                }

                TimeSpan duration = DateTime.Now - startTime;

                // Strictly more than 15 days: a start 15.5 days ago gives 15.5 > 15.0 and counts
                // as expired, while exactly 15.0 does not.
                if (duration.TotalDays > 15.0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Saves registration data on user computer.
        /// </summary>
        public static void SaveRegistrationData(RegInfo info)
        {
            RegistryKey key = GetRegInfoKey();
            if (key == null)
            {
                throw new InvalidOperationException("Cannot create registry key");
            }

            // info must not be null.
            key.SetValue(csEmail, info.Email);
            key.SetValue(csSerial, info.Serial);
        }

        /// <summary>
        /// Gets registration data from user computer.
        /// </summary>
        /// <returns>
        /// An instance of RegInfo containing registration data if found on the user's computer.
        /// <b>Null</b> if no registration data is found on user's computer.
        /// </returns>
        public static RegInfo GetRegistrationData()
        {
            RegistryKey key = GetRegInfoKey();
            if (key == null)
            {
                // Registration info doesn't exist.
                return null;
            }

            try
            {
                string email = key.GetValue(csEmail) as string;
                string serial = key.GetValue(csSerial) as string;
                // Missing values give a RegInfo with null fields rather than null; a null serial
                // never equals a hash, so such data is unregistered.
                return new RegInfo(email, serial);
            }
            catch (Exception ex)
            {
                // Read failures are shown to the user and then treated as no registration.
                MessageBox.Show(ex.Message, Program.InstancedAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private static string RegInfoSubKeyPath
        {
            get
            {
                // The path includes the instance name, so each named instance keeps separate
                // registration and trial data.
                return @"Software\" + Application.CompanyName + @"\" + Program.InstancedAppName + @"\RegInfo";
            }
        }

        private static string TickerValueName
        {
            get
            {
                // The value name is a hash of the computer name, so each machine reads and writes
                // its own trial start value under the same key.
                return GetHash(SystemInformation.ComputerName);
            }
        }

        public class RegInfo
        {
            private string _email;
            private string _serial;

            public string Email
            {
                get { return _email; }
            }

            public string Serial
            {
                get { return _serial; }
            }

            public RegInfo(string email, string serial)
            {
                _email = email;
                _serial = serial;
            }
        }

        private const string csEmail = "Email";
        private const string csSerial = "Serial";

        private static RegistryKey GetRegInfoKey()
        {
            // Opened writable because IsTrialExpired stores the ticker under this key; merely
            // reading data creates the key if absent.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegInfoSubKeyPath, true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(RegInfoSubKeyPath);
            }

            return key;
        }
        private static string GetHash(string input)
        {
            var sha1 = new SHA1CryptoServiceProvider();
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            inputBytes = sha1.ComputeHash(inputBytes);
            var sb = new StringBuilder();
            foreach (var b in inputBytes)
            {
                sb.Append(b.ToString("x2").ToLower());
            }
            return sb.ToString();
        }
    }
}
