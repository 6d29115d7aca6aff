/*
 * Drives Form1 from xUnit through reflection, reading its private fields, calling its protected
 * OnClick and its private Descomprimir. Each test builds a fresh form whose settings point at the
 * CDN address, acts on it, then pumps the message loop until an expected state appears. Image
 * checks compare only the top-left pixel of a served image with the one a picture box shows.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenneVan;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace autodescargador.Tests
{
    // The tests share the game folder, the temp zip and the desktop, and need the CDN stand-in (stubs/cdn.sh) and a display.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Paths such as "img/" are appended directly, so a CDN value must end with a slash.
        /// </summary>
        static readonly string cdn = Environment.GetEnvironmentVariable("CDN") ?? "http://127.0.0.1:8765/";
        readonly Form1 form;
        readonly string carpetaJuego;

        public Form1Tests()
        {
            // Gives the test thread a Windows Forms context, so work the form posts to its context
            // is dispatched when Esperar pumps messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The settings are written through the ApplicationSettingsBase indexer before the form
            // is built, so the constructor reads the CDN image base and zip address.
            var settings = (ApplicationSettingsBase)typeof(Form1).Assembly
                .GetType("autodescargador.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["baseImg"] = cdn + "img/";
            settings["url"] = cdn + "cliente/NovaRealm.zip";
            form = new Form1();
            // The game folder comes from the form itself, so the tests clear the same folder the
            // form uses.
            carpetaJuego = Campo<string>("carpetaJuego");
            form.Show();
        }

        public void Dispose()
        {
            // Tests that close the form have already disposed it.
            if (!form.IsDisposed) form.Dispose();
        }

        T Campo<T>(string nombre)
        {
            // A renamed field makes GetField return null and the test fail with
            // NullReferenceException.
            return (T)typeof(Form1).GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void Clic(string control)
        {
            // OnClick is protected on Control; invoking it runs the Click handlers as a real click
            // would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Campo<PictureBox>(control), new object[] { EventArgs.Empty });
        }

        static void Esperar(Func<bool> hecho)
        {
            // Polls for up to 30 seconds, calling DoEvents so the form's handlers run on this
            // thread; the final assert fails the test on timeout.
            DateTime limite = DateTime.Now.AddSeconds(30);
            while (!hecho() && DateTime.Now < limite)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(hecho());
        }

        static Color ColorDe(string imagen)
        {
            using (var wc = new WebClient())
            using (var ms = new MemoryStream(wc.DownloadData(cdn + "img/" + imagen)))
            using (var bmp = new Bitmap(ms))
                return bmp.GetPixel(0, 0);
        }

        static Color ColorDe(PictureBox pic)
        {
            // Assumes the picture box holds a Bitmap.
            return ((Bitmap)pic.Image).GetPixel(0, 0);
        }

        [Fact]
        public void Inicio_CargaLogoYBotonesYAnimaLasBarras()
        {
            Assert.Equal(ColorDe("logo.png"), ColorDe(Campo<PictureBox>("picLogo")));
            Assert.Equal(ColorDe("btn_iniciar.png"), ColorDe(Campo<PictureBox>("btnAccion")));
            Assert.Equal(ColorDe("btn_close.png"), ColorDe(Campo<PictureBox>("btnCerrar")));

            Panel barra = Campo<Panel>("panelDescarga");
            Color antes = barra.BackColor;
            // The bars count as animated once the panel's back color changes within the wait.
            Esperar(() => barra.BackColor != antes);
        }

        [Fact]
        public void Accion_SinLauncher_DescargaExtraeYCreaElAccesoDirecto()
        {
            if (Directory.Exists(carpetaJuego)) Directory.Delete(carpetaJuego, true);
            string link = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Nova-Realm.lnk");
            File.Delete(link);
            Color jugar = ColorDe("btn_jugar.png");

            Clic("btnAccion");
            // The download object from the first click, compared later to show that repeat clicks
            // made no new one.
            object descarga = Campo<object>("client");
            Clic("btnAccion");
            Label lblExtra = Campo<Label>("lblExtra");
            // Clicks again as soon as extraction starts, to test a click during extraction.
            lblExtra.TextChanged += (s, e) => { if (lblExtra.Text.StartsWith("Extrayendo")) Clic("btnAccion"); };
            PictureBox btnAccion = Campo<PictureBox>("btnAccion");
            // Also stops if the form closes, which the next assert turns into a failure.
            Esperar(() => form.IsDisposed || ColorDe(btnAccion) == jugar);

            // Clicks during the download and the extraction start nothing.
            Assert.False(form.IsDisposed);
            Assert.Same(descarga, Campo<object>("client"));
            Assert.False(File.Exists(Path.Combine(carpetaJuego, "launcher.log")));

            Assert.Equal("Descarga completa", Campo<Label>("lblDescarga").Text);
            // Either decimal separator is accepted, since the number format follows the current
            // culture.
            Assert.Matches(@"^\d+[.,]\d / \d+[.,]\d MB - \S+ KB/s$", Campo<Label>("lblInfo").Text);
            Assert.Equal("Extracción completa", Campo<Label>("lblExtra").Text);
            Assert.Equal(Campo<Panel>("panelExtractBG").Width, Campo<Panel>("panelExtract").Width);
            using (ZipArchive zip = ZipFile.OpenRead(Campo<string>("rutaZip")))
                foreach (ZipArchiveEntry entry in zip.Entries)
                    Assert.True(File.Exists(Path.Combine(carpetaJuego, entry.FullName))
                        || Directory.Exists(Path.Combine(carpetaJuego, entry.FullName)), entry.FullName);
            Assert.Contains("Extracción completa", Campo<ListBox>("logBox").Items.Cast<object>().Select(i => i.ToString()));
            // The shortcut is read as text and must name the extracted launcher.
            Assert.Contains(Path.Combine(carpetaJuego, "launcher.exe"), File.ReadAllText(link));

            // Once done, the button plays.
            Clic("btnAccion");
            // The play click disposes the form at once, but the launcher writes its log later,
            // hence the wait.
            Assert.True(form.IsDisposed);
            Esperar(() => File.Exists(Path.Combine(carpetaJuego, "launcher.log")));
        }

        [Fact]
        public void Accion_ConLauncher_LoIniciaEnSuCarpetaYCierra()
        {
            if (Directory.Exists(carpetaJuego)) Directory.Delete(carpetaJuego, true);
            string zip = Path.GetTempFileName();
            using (var wc = new WebClient()) wc.DownloadFile(cdn + "cliente/NovaRealm.zip", zip);
            // Extracting the same zip beforehand puts launcher.exe in place, so the first click
            // plays instead of downloading.
            ZipFile.ExtractToDirectory(zip, carpetaJuego);
            File.Delete(zip);
            string registro = Path.Combine(carpetaJuego, "launcher.log");

            Clic("btnAccion");

            Assert.True(form.IsDisposed);
            Esperar(() => File.Exists(registro));
            Assert.Contains("started in " + carpetaJuego, File.ReadAllText(registro));
        }

        [Fact]
        public void Cerrar_CierraElFormulario()
        {
            Clic("btnCerrar");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void Descomprimir_EntradaFueraDeLaCarpeta_SeRechaza()
        {
            string rutaZip = Campo<string>("rutaZip");
            string fuera = Path.GetFullPath(Path.Combine(carpetaJuego, "..", "fuera.txt"));
            File.Delete(fuera);
            // The form's zip is replaced by one whose only entry climbs out of the game folder.
            File.Delete(rutaZip);
            using (ZipArchive zip = ZipFile.Open(rutaZip, ZipArchiveMode.Create))
                using (var w = new StreamWriter(zip.CreateEntry("../fuera.txt").Open()))
                    w.Write("fuera");

            // Invoke wraps the thrown exception in TargetInvocationException, so the IOException
            // is checked as its inner exception.
            var error = Assert.Throws<TargetInvocationException>(() => typeof(Form1)
                .GetMethod("Descomprimir", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null));
            Assert.IsType<IOException>(error.InnerException);
            Assert.False(File.Exists(fuera));
        }
    }
}
