/*
 * Tests the version check, the Escuchar button and the stream address lookup by routing the
 * process's web requests through a local proxy. Servidor sets the default web proxy to a free
 * loopback port and either answers every request with one fixed text or leaves the port closed.
 * CierraCaja runs an action while a timer closes any message box it opens and reports that box's
 * title. Each test builds its own Servidor, makes the calls inside its using block, then checks
 * the results and the paths the proxy saw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Los tests comparten el proxy del proceso y los formularios abiertos.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalmeLix.Tests
{
    /// <summary>
    /// Proxy del proceso en 127.0.0.1: recibe las peticiones a los hosts de la aplicación y
    /// responde con un texto fijo; sin respuesta, el puerto queda cerrado (no hay conexión).
    /// </summary>
    class Servidor : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Every request's path and query, in arrival order; the test thread reads the list after
        /// its calls, and the listener thread adds under a lock on the list.
        /// </summary>
        public readonly List<string> peticiones = new List<string>();

        public Servidor(string respuesta = null)
        {
            // Binding to port 0 makes the system pick a free port, which is read and released so
            // the proxy can use it.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int puerto = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + puerto);
            // With no reply text nothing listens on the port, so every request through the proxy
            // fails to connect, which is how the tests simulate being offline.
            if (respuesta == null)
            {
                return;
            }
            listener.Prefixes.Add("http://+:" + puerto + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // Each request gets the same reply whatever its path; the loop ends when
                    // Dispose closes the listener and GetContext throws, which the empty catch
                    // absorbs.
                    while (true)
                    {
                        var contexto = listener.GetContext();
                        lock (peticiones) peticiones.Add(contexto.Request.Url.PathAndQuery);
                        byte[] datos = Encoding.UTF8.GetBytes(respuesta);
                        contexto.Response.OutputStream.Write(datos, 0, datos.Length);
                        contexto.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public class RalmeLixTests
    {
        // Ejecuta la accion y cierra el MessageBox que muestre; devuelve su titulo o null.
        static string CierraCaja(Action accion)
        {
            string titulo = null;
            // A Windows Forms timer ticks on the UI thread only while messages are pumped, as a
            // modal message box does, so its Tick runs during the box.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Closes every open form, not just the box, and keeps the last title seen; if
                // nothing opened, the result stays null.
                foreach (Form caja in Application.OpenForms.Cast<Form>().ToList())
                {
                    titulo = caja.Text;
                    caja.Close();
                }
            };
            timer.Start();
            accion();
            timer.Stop();
            return titulo;
        }

        [Theory]
        [InlineData("#195#Titulo#Contenido#http://x", true, null)]
        [InlineData("#290#Aviso#Contenido#http://x", true, "Aviso")]
        [InlineData("#348#Nueva version#Contenido#ftp://x", true, "Nueva version")]
        [InlineData("#489#Bloqueada#Contenido#http://x", false, "Bloqueada")]
        [InlineData("#527#Caducada#Contenido#mailto:x", false, "Caducada")]
        [InlineData("#999#Titulo#Contenido#http://x", true, null)]
        [InlineData("#489#Bloqueada", true, null)]
        public void ControlVersion_responde_segun_codigo(string respuesta, bool permiso, string titulo)
        {
            using (var servidor = new Servidor(respuesta))
            {
                bool resultado = false;
                string visto = CierraCaja(() =>
                {
                    var validacion = new ControlVersion();
                    // For example, "#489#Bloqueada#..." gives acceso() true but permisoexec()
                    // false after a box titled Bloqueada, while the short "#489#Bloqueada" reply
                    // gives true with no box.
                    resultado = validacion.acceso() && validacion.permisoexec();
                });
                Assert.Equal(permiso, resultado);
                Assert.Equal(titulo, visto);
                // Each check must cost exactly one request, whatever the reply.
                Assert.StartsWith("/validaversion.php?app=", Assert.Single(servidor.peticiones));
            }
        }

        [Fact]
        public void ControlVersion_sin_conexion_avisa_y_no_da_acceso()
        {
            using (new Servidor())
            {
                ControlVersion validacion = null;
                string visto = CierraCaja(() => validacion = new ControlVersion());
                Assert.False(validacion.acceso());
                Assert.Equal("RalmeLix Error", visto);
            }
        }

        [Fact]
        public void Form1_Escuchar_pide_el_token()
        {
            using (var servidor = new Servidor("http://host/path?token=x"))
            using (var form = new Form1())
            {
                form.Show();
                var boton = form.Controls.OfType<Button>().Single(b => b.Text == "Escuchar");
                try
                {
                    boton.PerformClick();
                }
                // Mono 6.8 no abre direcciones con Process.Start (fallo del host, no del programa).
                catch (Win32Exception) { }
                Assert.Equal("/flumotion/player/tokenliveradio.php", Assert.Single(servidor.peticiones));
            }
        }

        [Fact]
        public void ObtencionDatos_devuelve_la_direccion_o_la_raiz_del_sitio()
        {
            using (new Servidor("http://host/path?token=x"))
            {
                Assert.Equal("http://host/path?token=x", new ObtencionDatos().dame_emisora());
            }
            using (new Servidor())
            {
                // When no connection is made, and when the reply is empty, the result falls back
                // to the site root.
                Assert.Equal("http://servicios.rtpa.es", new ObtencionDatos().dame_emisora());
            }
            using (new Servidor(""))
            {
                Assert.Equal("http://servicios.rtpa.es", new ObtencionDatos().dame_emisora());
            }
        }
    }
}
