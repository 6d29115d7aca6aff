/*
 * Downloads a zip archive from the configured address into the temp folder, extracts it into a
 * folder at the root of the system drive, creates a desktop shortcut to the extracted
 * launcher.exe, and then swaps the main button image. Each click of the action button checks
 * whether launcher.exe exists and either starts the download or launches the game and exits. The
 * ocupado flag is set before the asynchronous download and cleared only after extraction finishes,
 * so clicks during either step are ignored. Each progress bar is an inner panel whose width is
 * scaled against its gray background.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using IWshRuntimeLibrary;
using File = System.IO.File;

namespace FenneVan
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private string carpetaJuego;
        private WebClient client;
        private PictureBox picLogo, btnAccion, btnCerrar;
        private Panel panelDescargaBG, panelDescarga, panelExtractBG, panelExtract;
        private Label lblDescarga, lblExtra, lblInfo;
        private ListBox logBox;

        private string baseImg = autodescargador.Properties.Settings.Default.baseImg;
        private string url = autodescargador.Properties.Settings.Default.url;
        private string rutaZip = Path.Combine(Path.GetTempPath(), "NovaRealm.zip");
        /// <summary>
        /// Root of the drive holding the system directory; for "C:\Windows\system32" this yields
        /// "C:\".
        /// </summary>
        private string disco = Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);

        private Stopwatch reloj = new Stopwatch();
        private long lastBytes = 0;
        private bool ocupado = false;

        private System.Windows.Forms.Timer animTimer = new System.Windows.Forms.Timer();
        private int animOffset = 0;

        public Form1()
        {
            InitializeComponent();

            carpetaJuego = Path.Combine(disco, "NovaRealm");
            // Enables TLS 1.0, 1.1 and 1.2 for later WebClient connections, including the image
            // downloads further down in this constructor.
            ServicePointManager.SecurityProtocol =
                SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // The log stays hidden until extraction starts.
            logBox.Visible = false;

            // Animación motion graphics
            animTimer.Interval = 30;
            // A Windows Forms timer raises Tick on the UI thread, so AnimarBarras can set panel
            // colors directly.
            animTimer.Tick += AnimarBarras;
            animTimer.Start();

            // Images are downloaded synchronously here, so any network or decode exception
            // propagates out of the constructor.
            picLogo.Image = CargarImagen(baseImg + "logo.png");
            btnAccion.Image = CargarImagen(baseImg + "btn_iniciar.png");
            btnCerrar.Image = CargarImagen(baseImg + "btn_close.png");
        }

        /// <summary>
        /// Downloads the whole file into memory and decodes an image from a stream over those
        /// bytes.
        /// </summary>
        private Image CargarImagen(string url)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Headers.Add("User-Agent", "Mozilla/5.0");
                byte[] data = wc.DownloadData(url);
                using (MemoryStream ms = new MemoryStream(data))
                {
                    return Image.FromStream(ms);
                }
            }
        }

        private void IniciarDescarga()
        {
            // Removes any zip left by an earlier attempt and replaces the previous client, so only
            // the new client's handlers run.
            if (File.Exists(rutaZip)) File.Delete(rutaZip);
            if (client != null) client.Dispose();
            client = new WebClient();
            client.Headers.Add("User-Agent", "Mozilla/5.0");
            lastBytes = 0;
            reloj.Restart();

            // WebClient raises these events on the UI thread when started from it, which lets the
            // handlers touch controls.
            client.DownloadProgressChanged += (s, e) =>
            {
                // A length the server did not report arrives as -1, and then nothing is updated.
                if (e.TotalBytesToReceive > 0)
                {
                    // Multiplies before dividing in long arithmetic: 30 MB of 60 MB on a 300 px
                    // background gives 150 px.
                    panelDescarga.Width = (int)((e.BytesReceived * panelDescargaBG.Width) / e.TotalBytesToReceive);
                    int porcentaje = (int)((e.BytesReceived * 100) / e.TotalBytesToReceive);
                    lblDescarga.Text = porcentaje >= 100 ? "Descarga completa" : "Descargando " + porcentaje + "%";

                    double MB = e.BytesReceived / 1024.0 / 1024.0;
                    double total = e.TotalBytesToReceive / 1024.0 / 1024.0;
                    // Bytes since the previous event divided by the seconds since then, in KB/s:
                    // 512000 bytes over 0.5 s gives 1000.
                    double speed = (e.BytesReceived - lastBytes) / reloj.Elapsed.TotalSeconds / 1024.0;
                    lastBytes = e.BytesReceived;
                    reloj.Restart();
                    lblInfo.Text = MB.ToString("0.0") + " / " + total.ToString("0.0") + " MB - " + speed.ToString("0") + " KB/s";
                }
            };

            client.DownloadFileCompleted += (s, e) =>
            {
                try
                {
                    if (e.Error != null)
                        MessageBox.Show("Error: " + e.Error.Message);
                    else
                        Descomprimir();
                }
                finally
                {
                    // Runs even if extraction throws, so the button works again.
                    ocupado = false;
                }
            };

            // Set before the call so a second click returns early at the ocupado check.
            ocupado = true;
            client.DownloadFileAsync(new Uri(url), rutaZip);
        }

        private void Descomprimir()
        {
            logBox.Visible = true;
            logBox.Items.Clear();
            logBox.Items.Add("Iniciando extracción...");
            logBox.TopIndex = logBox.Items.Count - 1;

            // Deletes any earlier installation completely before extracting.
            if (Directory.Exists(carpetaJuego)) Directory.Delete(carpetaJuego, true);
            Directory.CreateDirectory(carpetaJuego);

            string baseCompleta = Path.GetFullPath(carpetaJuego);
            // The trailing separator stops a sibling such as "NovaRealmX" from passing the prefix
            // check.
            if (!baseCompleta.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseCompleta += Path.DirectorySeparatorChar;

            using (ZipArchive archive = ZipFile.OpenRead(rutaZip))
            {
                int total = archive.Entries.Count;
                int actual = 0;

                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string destino = Path.GetFullPath(Path.Combine(carpetaJuego, entry.FullName));
                    // An entry like "..\x" resolves outside the base folder, fails this check and
                    // aborts the whole extraction.
                    if (!destino.StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase))
                        throw new IOException("La entrada queda fuera de la carpeta de destino: " + entry.FullName);
                    // Entries with an empty Name are directory entries.
                    if (string.IsNullOrEmpty(entry.Name))
                        Directory.CreateDirectory(destino);
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(destino));
                        entry.ExtractToFile(destino, true);
                    }

                    actual++;
                    // Integer percentage: 3 of 8 entries gives 37, so 111 px of 300. An archive
                    // with no entries never enters the loop.
                    int porcentaje = actual * 100 / total;
                    panelExtract.Width = (porcentaje * panelExtractBG.Width) / 100;
                    lblExtra.Text = porcentaje >= 100 ? "Extracción completa" : "Extrayendo " + porcentaje + "%";

                    logBox.Items.Add("Extrayendo: " + entry.Name);
                    logBox.TopIndex = logBox.Items.Count - 1;
                    // Extraction runs on the UI thread, so this lets the bars and log repaint
                    // between entries.
                    Application.DoEvents();
                }
            }

            logBox.Items.Add("Extracción completa");
            logBox.TopIndex = logBox.Items.Count - 1;

            // After the shortcut and the new image, the next click finds launcher.exe and launches
            // it.
            CrearAccesoDirecto();
            btnAccion.Image = CargarImagen(baseImg + "btn_jugar.png");
        }

        /// <summary>
        /// Errors from Windows Script Host are shown and swallowed, so Descomprimir still updates
        /// the button.
        /// </summary>
        private void CrearAccesoDirecto()
        {
            try
            {
                string escritorio = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                string rutaLink = Path.Combine(escritorio, "Nova-Realm.lnk");
                string rutaEjecutable = Path.Combine(carpetaJuego, "launcher.exe");
                string iconoJuego = Path.Combine(carpetaJuego, "main.ico");

                WshShell shell = new WshShell();
                IWshShortcut link = (IWshShortcut)shell.CreateShortcut(rutaLink);
                link.Description = "Nova-Realm Launcher";
                link.TargetPath = rutaEjecutable;
                link.WorkingDirectory = carpetaJuego;
                link.IconLocation = iconoJuego;
                link.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error creando acceso directo: " + ex.Message);
            }
        }

        private void btnAccion_Click(object sender, EventArgs e)
        {
            if (ocupado) return;
            string exe = Path.Combine(carpetaJuego, "launcher.exe");
            if (!File.Exists(exe))
            {
                IniciarDescarga();
            }
            else
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = exe;
                startInfo.WorkingDirectory = Path.GetDirectoryName(exe);
                // The launcher runs in its own folder, and this form then exits.
                Process.Start(startInfo);
                Application.Exit();
            }
        }

        private void btnCerrar_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        // Animación motion graphics
        private void AnimarBarras(object sender, EventArgs e)
        {
            animOffset += 5;
            // The value steps by 5 from 0 to 255, then wraps to 0 on the next tick, a cycle of 52
            // ticks.
            if (animOffset > 255) animOffset = 0;

            panelDescarga.BackColor = Color.FromArgb(255, animOffset, 50);
            panelExtract.BackColor = Color.FromArgb(50, animOffset, 255);
        }
    }

    static class Program
    {
        /// <summary>
        /// Windows Forms and the COM shortcut object need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
