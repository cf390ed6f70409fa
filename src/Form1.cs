using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace RalmeLix
{
    /// <summary>
    /// Main window: Escuchar hands the live stream's address to the default player.
    /// </summary>
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void btnEscuchar_Click(object sender, EventArgs e)
        {
            //obtencion de la url con token y lanzamiento en el reproductor default
            ObtencionDatos datos = new ObtencionDatos();
            Process.Start(datos.dame_emisora());
        }
    }
}
