namespace Wireless232c_SetupTool
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ヘルプHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem バージョン情報AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ツールHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 電波環境測定ToolStripMenuItem;
        private System.Windows.Forms.Panel p_SerialEnv;
        private System.Windows.Forms.Button bt_Prev;
        private System.Windows.Forms.Button bt_Next;

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ツールHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.電波環境測定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.バージョン情報AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.p_SerialEnv = new System.Windows.Forms.Panel();
            this.bt_Prev = new System.Windows.Forms.Button();
            this.bt_Next = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ツールHToolStripMenuItem,
            this.ヘルプHToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(733, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ツールHToolStripMenuItem
            // 
            this.ツールHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.電波環境測定ToolStripMenuItem});
            this.ツールHToolStripMenuItem.Name = "ツールHToolStripMenuItem";
            this.ツールHToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
            this.ツールHToolStripMenuItem.Text = "ツール(&T)";
            // 
            // 電波環境測定ToolStripMenuItem
            // 
            this.電波環境測定ToolStripMenuItem.Name = "電波環境測定ToolStripMenuItem";
            this.電波環境測定ToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.電波環境測定ToolStripMenuItem.Text = "電波環境測定(&W)";
            this.電波環境測定ToolStripMenuItem.Click += new System.EventHandler(this.電波環境測定ToolStripMenuItem_Click);
            // 
            // ヘルプHToolStripMenuItem
            // 
            this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.バージョン情報AToolStripMenuItem});
            this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
            this.ヘルプHToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // バージョン情報AToolStripMenuItem
            // 
            this.バージョン情報AToolStripMenuItem.Name = "バージョン情報AToolStripMenuItem";
            this.バージョン情報AToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.バージョン情報AToolStripMenuItem.Text = "バージョン情報(&A)";
            this.バージョン情報AToolStripMenuItem.Click += new System.EventHandler(this.バージョン情報AToolStripMenuItem_Click);
            // 
            // p_SerialEnv
            // 
            this.p_SerialEnv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.p_SerialEnv.Location = new System.Drawing.Point(16, 36);
            this.p_SerialEnv.Name = "p_SerialEnv";
            this.p_SerialEnv.Size = new System.Drawing.Size(700, 400);
            this.p_SerialEnv.TabIndex = 1;
            // 
            // bt_Prev
            // 
            this.bt_Prev.Location = new System.Drawing.Point(522, 445);
            this.bt_Prev.Name = "bt_Prev";
            this.bt_Prev.Size = new System.Drawing.Size(97, 23);
            this.bt_Prev.TabIndex = 2;
            this.bt_Prev.Text = "戻る";
            this.bt_Prev.UseVisualStyleBackColor = true;
            this.bt_Prev.Click += new System.EventHandler(this.bt_Prev_Click);
            // 
            // bt_Next
            // 
            this.bt_Next.Location = new System.Drawing.Point(619, 445);
            this.bt_Next.Name = "bt_Next";
            this.bt_Next.Size = new System.Drawing.Size(97, 23);
            this.bt_Next.TabIndex = 3;
            this.bt_Next.Text = "次へ";
            this.bt_Next.UseVisualStyleBackColor = true;
            this.bt_Next.Click += new System.EventHandler(this.bt_Next_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(733, 480);
            this.Controls.Add(this.bt_Next);
            this.Controls.Add(this.bt_Prev);
            this.Controls.Add(this.p_SerialEnv);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.Text = "AirTransmission_SetupTool";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
