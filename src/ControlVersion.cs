using System;
using System.Text;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;


namespace RalmeLix
{
    /// <summary>
    /// Asks the version server once, in the constructor, whether this app and version may run;
    /// permisoexec then acts on the reply.
    /// </summary>
    class ControlVersion
    {
        private StringBuilder url_total;
        private bool permiso_ejecucion;
        private string respuestaHtml;

        string url_acceso = "http://www.versioncheck.example/validaversion.php";
        string app = Application.ProductName;
       string vers = Application.ProductVersion;
        bool acceso_ok = true;
        string codigo_OK = "195";
        string codigo_OK_msg = "290";
        string codigo_OK_msg_ie = "348";
        string codigo_NOK_msg = "489";
        string codigo_NOK_msg_ie = "527";

        public ControlVersion()
        {   
            //preparo url a validar
            url_total = new StringBuilder(url_acceso);
            url_total = url_total.Append("?app=");
            url_total = url_total.Append(app);
            url_total = url_total.Append("&version=");
            url_total = url_total.Append(vers);

            //validacion
            try
            {
                // primera respuesta
                var request = (HttpWebRequest)WebRequest.Create(url_total.ToString());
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
                
            }

            catch (Exception)
            {
                //en caso de error acceso a host validacion
                MessageBox.Show("No hay conexión a Internet. Compruebe su conexión y reinicie la aplicación.", "RalmeLix Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // A failed request leaves respuestaHtml null, so callers must check acceso()
                // before permisoexec().
                acceso_ok = false;
            }


        }


        public bool acceso()
        {
            return acceso_ok;
        }

        public bool permisoexec()
        {
            //decodificacion del codigo y extraccion de datos complementarios para control
            string[] respuestaCompleta = respuestaHtml.Split('#');
            // Fewer than five fields counts as permission, so a short or malformed reply never
            // blocks the start.
            if (respuestaCompleta.Length < 5)
            {
                // respuesta incompleta, continua el programa
                permiso_ejecucion = true;
                return permiso_ejecucion;
            }
            // Only codes 489 and 527 block; any unknown code falls through to the final else and
            // allows the start.
            string codigo = respuestaCompleta[1];
            string titulo = respuestaCompleta[2];
            string contenido = respuestaCompleta[3];
            string url_ie = respuestaCompleta[4];
            
            if (codigo.Equals(codigo_OK))
            {
                // no se necesitan acciones, todo correcto
                permiso_ejecucion = true;

            }
            else if (codigo.Equals(codigo_OK_msg))
            {
                
                //mostramos  mensaje y acceso a ejecución de la aplicación
                MessageBox.Show(contenido, titulo, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                permiso_ejecucion = true;
            }
            else if (codigo.Equals(codigo_OK_msg_ie))
            {

                //mostramos mensaje, redireccionado a url internet y acceso a ejecución de la aplicación
                MessageBox.Show(contenido, titulo, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The page opens only after the message box is closed.
                abreurl(url_ie);
                permiso_ejecucion = true;

            }

            else if (codigo.Equals(codigo_NOK_msg))
            {
                //mostramos mensaje y bloqueamos ejecucion
                MessageBox.Show(contenido, titulo, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                permiso_ejecucion = false;

            }
            else if (codigo.Equals(codigo_NOK_msg_ie))
            {
                //mostramos mensaje y bloqueamos ejecucion
                MessageBox.Show(contenido, titulo, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                abreurl(url_ie);
                permiso_ejecucion = false;

            }
            else
            {
                // no hay acceso o respuesta, continua el programa    
                permiso_ejecucion = true;
            }

            return permiso_ejecucion;

        }


       /// <summary>
       /// Only absolute http or https addresses are opened; anything else is ignored silently.
       /// </summary>
       private void abreurl(string url_ie)
        {
            //lanzamiento de url en navegador web default
            Uri destino;
            if (Uri.TryCreate(url_ie, UriKind.Absolute, out destino)
                && (destino.Scheme == Uri.UriSchemeHttp || destino.Scheme == Uri.UriSchemeHttps))
            {
                Process.Start(destino.AbsoluteUri);
            }
        }

       




    }
}
