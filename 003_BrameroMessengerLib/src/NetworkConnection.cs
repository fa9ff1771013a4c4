using System;
using System.IO;
using System.Net;

namespace Bramero.Messenger.Lib
{
    /// <summary>
    /// Logowanie do udziału sieciowego na czas kopiowania plików (clsFileClient).
    /// Na tej platformie (Mono, bez WNetAddConnection2) to zastępnik: nie loguje się do udziału, tylko sprawdza,
    /// że ścieżka jest osiągalna (udział zamontowany w systemie), i zgłasza IOException, gdy nie jest.
    /// Dane logowania są przyjmowane, ale nie są używane.
    /// </summary>
    internal class NetworkConnection : IDisposable
    {
        public NetworkConnection(string networkName, NetworkCredential credentials)
        {
            if (!Directory.Exists(networkName))
                throw new IOException(string.Format("Zasób {0} jest niedostępny (użytkownik {1})", networkName, credentials.UserName));
        }

        /// <summary>Nie ma połączenia do zamknięcia: zastępnik niczego nie otwiera.</summary>
        public void Dispose()
        {
        }
    }
}
