using System.Net.NetworkInformation;

namespace DescargaMasiva
{
    /// <summary>
    /// Verifica la conexión de red del equipo.
    /// </summary>
    public static class Internet
    {
        public static bool IsConnectedToInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
