// Stand-in for the sign-in service's second factor. It issues a random one-time cipher per user and,
// in place of sending it to the user's phone, appends "user cipher" to the outbox file that the
// setting CipherOutbox names, where a tester or a test reads it. A cipher is good once.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;

namespace Stubs
{
    public static class SignInService
    {
        private static readonly Dictionary<string, string> _dictCiphers = new Dictionary<string, string>();
        private static readonly Random _random = new Random();

        public static string IssueCipher(string strUserId)
        {
            lock (_dictCiphers)
            {
                string strCipher = _random.Next(100000, 1000000).ToString();
                _dictCiphers[strUserId] = strCipher;
                string strFile = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["CipherOutbox"]);
                File.AppendAllText(strFile, strUserId + " " + strCipher + Environment.NewLine);
                return "A cipher has been sent to your registered mobile number.";
            }
        }

        public static bool CheckCipher(string strUserId, string strCipher)
        {
            lock (_dictCiphers)
            {
                string strIssued;
                if (strUserId == null || !_dictCiphers.TryGetValue(strUserId, out strIssued) || strIssued != strCipher)
                {
                    return false;
                }
                _dictCiphers.Remove(strUserId);
                return true;
            }
        }
    }
}
