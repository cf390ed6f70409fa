using System;
using System.Net;
using System.IO;
using System.Text;

namespace RalmeLix
{
    /// <summary>
    /// Fetches the tokenized stream address once, at construction; dame_emisora returns it.
    /// </summary>
    class ObtencionDatos
    {
        private string respuestaHtml;
        private StringBuilder url_emisora;
        private string url_token = "http://servicios.rtpa.es/flumotion/player/tokenliveradio.php";

        public ObtencionDatos()
        {
            //obtencion token chain flumotion....

            string url_web;
            bool resultado = true;

            url_web = url_token;

            try
            {
                // primera respuesta
                var request = (HttpWebRequest)WebRequest.Create(url_web);
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // lectura y decodificacion
                    var encoding = Encoding.UTF8;
                    using (var reader = new System.IO.StreamReader(response.GetResponseStream(), encoding, true))
                    {
                        respuestaHtml = reader.ReadToEnd();

                        // libero recursos
                        response.Close();
                        reader.Close();
                    }
                }
                // una respuesta sin ':' no trae la direccion de la emisora
                if (respuestaHtml.IndexOf(':') < 0)
                {
                    throw new FormatException(respuestaHtml);
                }

                resultado = true;
            }
            catch (Exception)
            {
                // On any network error, or a reply with no address, the site root is returned in place
                // of a stream address.
                url_web = "http://servicios.rtpa.es";
                url_emisora = new StringBuilder(url_web);
                resultado = false;

            }
            if (resultado == true)
            {

                //decodificacion de la respuesta del web con los datos de las emisoras con sus chain de conexion
                string[] lista_emisoras = respuestaHtml.Split(':');
                url_emisora = new StringBuilder("http:");
                url_emisora.Append(lista_emisoras[1]);

            }
            


        }

        public string dame_emisora()
        {
            return url_emisora.ToString();

        }

    }
}
