using System;
using System.Windows.Forms;

namespace RalmeLix
{

    static class RalmeLix
    {
        /// <summary>
        /// Main entry point of the application
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Inicio del programa valido si es necesario la actualización de la versión
            ControlVersion validacion = new ControlVersion();
            // The && keeps permisoexec from running when the check request failed. When the start
            // is blocked or there is no connection, Main returns with no window shown.
            if (validacion.acceso() && validacion.permisoexec())
            {    
                // Visual styles must be set before the first form is created.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
        }

    }
}
