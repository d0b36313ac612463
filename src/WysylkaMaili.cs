/*
 * Sends a plain-text email with the given body and subject to a recipient that can be changed,
 * over SMTP with TLS. The outcome comes back as the returned bool plus the public errorMessage
 * field. Validation failures and every send failure become false with a message, so Wyslij never
 * throws.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SelteNex
{
    public class WysylkaMaili
    {
        private const string SERWEREMAIL = "smtp.gmail.com";
        private const int PORTEMAIL = 587;
        private const string ADRESATEMAILNAZWA = "ZALTAREN Android App no-reply";
        private const string ADRESATEMAILKONTO = "kds-app@mail.example";
        private const string ADRESATEMAILHASLO = "<MAIL_ACCOUNT_PASSWORD>";
        private const string HASLOGOOGLE = "<SMTP_APP_PASSWORD>";

        public string Tresc;
        public string Temat;

        public string AdresDocelowy = "kdslog@mail.example";      // domyślnie, można zmieniać przed wysyłką

        public string errorMessage = string.Empty;

        public WysylkaMaili(string tresc, string temat)
        {
            this.Tresc = tresc;
            this.Temat = temat;
        }

        public async Task<bool> Wyslij()
        {
            // Cleared first so that a message left by an earlier failed send is not reported after
            // a success.
            errorMessage = string.Empty;

            // Checked before any network work, so a missing recipient, body or subject fails
            // without contacting the server.
            if (string.IsNullOrWhiteSpace(AdresDocelowy) ||
                string.IsNullOrWhiteSpace(Tresc) ||
                string.IsNullOrWhiteSpace(Temat))
            {
                errorMessage = "Adres docelowy, treść i temat nie mogą być puste.";
                return false;
            }

            try
            {
                using (var przesylka = new MailMessage())
                {
                    przesylka.From = new MailAddress(ADRESATEMAILKONTO, ADRESATEMAILNAZWA);
                    // A malformed recipient string throws here, and the catch below reports it as
                    // a send error.
                    przesylka.To.Add(AdresDocelowy);
                    przesylka.Subject = Temat;
                    przesylka.Body = Tresc;
                    przesylka.IsBodyHtml = false;

                    using (var client = new SmtpClient(SERWEREMAIL, PORTEMAIL))
                    {
                        client.EnableSsl = true;
                        // Logs in as the sender account with the HASLOGOOGLE constant as its
                        // password.
                        client.Credentials = new NetworkCredential(ADRESATEMAILKONTO, HASLOGOOGLE);
                        client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        client.Timeout = 20000; // 20 sekund

                        // wysyłka asynchroniczna, bez blokowania Android
                        await client.SendMailAsync(przesylka);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to a fixed Polish prefix, and the exception is
                // not rethrown.
                errorMessage = "Błąd podczas wysyłki: " + ex.Message;
                return false;
            }

            return true; // jeśli wszystko OK
        }
    }
}
