/*
 * Picks the client certificate for HTTPS from the current user's personal store. In automatic mode
 * it takes the first certificate that is within its validity period, has a private key and has the
 * configured issuer name in its issuer. Otherwise it takes the certificate whose thumbprint equals
 * the configured hash. HttpClient.Send refuses the request when this gives null.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// クライアント証明書の選択
    /// </summary>
    public class ClientCert
    {
        /// <summary>自動選択で使用する発行者名の既定値</summary>
        public const string AutoSelectIssuerName = "NACCS";

        /// <summary>
        /// 現在のユーザーの個人ストアからクライアント証明書を選ぶ。
        /// 自動選択: 有効期間内で秘密鍵を持ち、発行者に issuerName を含むもの。
        /// 指定: 拇印が hash に一致するもの。見つからなければ null。
        /// </summary>
        public static X509Certificate2 Select(HttpSettings settings)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                // OpenExistingOnly makes Open throw CryptographicException when the store does not
                // exist; the catch below turns that into a null result.
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                // Read once, so every certificate is tested against the same instant.
                DateTime now = DateTime.Now;
                // The first match in enumeration order wins, so with several valid certificates
                // the store's order decides.
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    if (settings.AutoCertificateSelect)
                    {
                        // A null issuer name becomes empty, and IndexOf of an empty string is 0,
                        // so every valid certificate with a private key then qualifies.
                        if (cert.HasPrivateKey && cert.NotBefore <= now && now <= cert.NotAfter
                            && cert.Issuer.IndexOf(settings.CertificateIssuerName ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            return cert;
                        }
                    }
                    else if (string.Equals(cert.Thumbprint, settings.ClientCertificateHash, StringComparison.OrdinalIgnoreCase))
                    {
                        return cert;
                    }
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // ストアが存在しない場合は証明書なし
            }
            finally
            {
                // Runs on every path, including the early returns inside the loop.
                store.Close();
            }
            return null;
        }
    }
}
