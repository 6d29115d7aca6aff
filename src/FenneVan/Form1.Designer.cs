namespace FenneVan
{
    partial class Form1
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btnAccion = new System.Windows.Forms.PictureBox();
            this.btnCerrar = new System.Windows.Forms.PictureBox();
            this.panelDescargaBG = new System.Windows.Forms.Panel();
            this.panelDescarga = new System.Windows.Forms.Panel();
            this.panelExtractBG = new System.Windows.Forms.Panel();
            this.panelExtract = new System.Windows.Forms.Panel();
            this.lblDescarga = new System.Windows.Forms.Label();
            this.lblExtra = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.logBox = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAccion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCerrar)).BeginInit();
            this.panelDescargaBG.SuspendLayout();
            this.panelExtractBG.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Location = new System.Drawing.Point(400, 47);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(200, 234);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // btnAccion
            // 
            this.btnAccion.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAccion.Location = new System.Drawing.Point(400, 287);
            this.btnAccion.Name = "btnAccion";
            this.btnAccion.Size = new System.Drawing.Size(200, 60);
            this.btnAccion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnAccion.TabIndex = 1;
            this.btnAccion.TabStop = false;
            this.btnAccion.Click += new System.EventHandler(this.btnAccion_Click);
            // 
            // btnCerrar
            // 
            this.btnCerrar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCerrar.Location = new System.Drawing.Point(610, 10);
            this.btnCerrar.Name = "btnCerrar";
            this.btnCerrar.Size = new System.Drawing.Size(30, 30);
            this.btnCerrar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnCerrar.TabIndex = 2;
            this.btnCerrar.TabStop = false;
            this.btnCerrar.Click += new System.EventHandler(this.btnCerrar_Click);
            // 
            // panelDescargaBG
            // 
            this.panelDescargaBG.BackColor = System.Drawing.Color.Gray;
            this.panelDescargaBG.Controls.Add(this.panelDescarga);
            this.panelDescargaBG.Location = new System.Drawing.Point(50, 80);
            this.panelDescargaBG.Name = "panelDescargaBG";
            this.panelDescargaBG.Size = new System.Drawing.Size(300, 20);
            this.panelDescargaBG.TabIndex = 3;
            // 
            // panelDescarga
            // 
            this.panelDescarga.Location = new System.Drawing.Point(0, 0);
            this.panelDescarga.Name = "panelDescarga";
            this.panelDescarga.Size = new System.Drawing.Size(0, 20);
            this.panelDescarga.TabIndex = 0;
            // 
            // panelExtractBG
            // 
            this.panelExtractBG.BackColor = System.Drawing.Color.Gray;
            this.panelExtractBG.Controls.Add(this.panelExtract);
            this.panelExtractBG.Location = new System.Drawing.Point(50, 140);
            this.panelExtractBG.Name = "panelExtractBG";
            this.panelExtractBG.Size = new System.Drawing.Size(300, 20);
            this.panelExtractBG.TabIndex = 5;
            // 
            // panelExtract
            // 
            this.panelExtract.Location = new System.Drawing.Point(0, 0);
            this.panelExtract.Name = "panelExtract";
            this.panelExtract.Size = new System.Drawing.Size(0, 20);
            this.panelExtract.TabIndex = 0;
            // 
            // lblDescarga
            // 
            this.lblDescarga.ForeColor = System.Drawing.Color.White;
            this.lblDescarga.Location = new System.Drawing.Point(50, 60);
            this.lblDescarga.Name = "lblDescarga";
            this.lblDescarga.Size = new System.Drawing.Size(300, 20);
            this.lblDescarga.TabIndex = 4;
            // 
            // lblExtra
            // 
            this.lblExtra.ForeColor = System.Drawing.Color.White;
            this.lblExtra.Location = new System.Drawing.Point(50, 120);
            this.lblExtra.Name = "lblExtra";
            this.lblExtra.Size = new System.Drawing.Size(300, 20);
            this.lblExtra.TabIndex = 6;
            // 
            // lblInfo
            // 
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(50, 170);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(350, 20);
            this.lblInfo.TabIndex = 7;
            // 
            // logBox
            // 
            this.logBox.BackColor = System.Drawing.Color.Black;
            this.logBox.ForeColor = System.Drawing.Color.Lime;
            this.logBox.Location = new System.Drawing.Point(50, 200);
            this.logBox.Name = "logBox";
            this.logBox.Size = new System.Drawing.Size(300, 147);
            this.logBox.TabIndex = 8;
            // 
            // Form1
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(650, 400);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.btnAccion);
            this.Controls.Add(this.btnCerrar);
            this.Controls.Add(this.panelDescargaBG);
            this.Controls.Add(this.lblDescarga);
            this.Controls.Add(this.panelExtractBG);
            this.Controls.Add(this.lblExtra);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.logBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form1";
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAccion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCerrar)).EndInit();
            this.panelDescargaBG.ResumeLayout(false);
            this.panelExtractBG.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
