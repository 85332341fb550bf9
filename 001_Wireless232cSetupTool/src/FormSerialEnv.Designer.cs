namespace Wireless232c_SetupTool
{
    partial class FormSerialEnv
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tb_ComName;
        private System.Windows.Forms.ComboBox cb_Baudrate;
        private System.Windows.Forms.ComboBox cb_Parity;
        public System.Windows.Forms.ComboBox cb_bestchanel;
        private System.Windows.Forms.Label lb_Rssi;
        private System.Windows.Forms.Button bt_Read;
        private System.Windows.Forms.Button bt_Write;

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
            this.tb_ComName = new System.Windows.Forms.TextBox();
            this.cb_Baudrate = new System.Windows.Forms.ComboBox();
            this.cb_Parity = new System.Windows.Forms.ComboBox();
            this.cb_bestchanel = new System.Windows.Forms.ComboBox();
            this.lb_Rssi = new System.Windows.Forms.Label();
            this.bt_Read = new System.Windows.Forms.Button();
            this.bt_Write = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tb_ComName
            // 
            this.tb_ComName.Location = new System.Drawing.Point(40, 40);
            this.tb_ComName.Name = "tb_ComName";
            this.tb_ComName.Size = new System.Drawing.Size(121, 19);
            this.tb_ComName.TabIndex = 0;
            // 
            // cb_Baudrate
            // 
            this.cb_Baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Baudrate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cb_Baudrate.Location = new System.Drawing.Point(40, 80);
            this.cb_Baudrate.Name = "cb_Baudrate";
            this.cb_Baudrate.Size = new System.Drawing.Size(121, 20);
            this.cb_Baudrate.TabIndex = 1;
            // 
            // cb_Parity
            // 
            this.cb_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Parity.Items.AddRange(new object[] {
            System.IO.Ports.Parity.None,
            System.IO.Ports.Parity.Odd,
            System.IO.Ports.Parity.Even});
            this.cb_Parity.Location = new System.Drawing.Point(40, 120);
            this.cb_Parity.Name = "cb_Parity";
            this.cb_Parity.Size = new System.Drawing.Size(121, 20);
            this.cb_Parity.TabIndex = 2;
            // 
            // cb_bestchanel
            // 
            this.cb_bestchanel.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cb_bestchanel.Location = new System.Drawing.Point(40, 160);
            this.cb_bestchanel.Name = "cb_bestchanel";
            this.cb_bestchanel.Size = new System.Drawing.Size(121, 20);
            this.cb_bestchanel.TabIndex = 3;
            // 
            // lb_Rssi
            // 
            this.lb_Rssi.AutoSize = true;
            this.lb_Rssi.Location = new System.Drawing.Point(40, 200);
            this.lb_Rssi.Name = "lb_Rssi";
            this.lb_Rssi.Size = new System.Drawing.Size(0, 12);
            this.lb_Rssi.TabIndex = 4;
            // 
            // bt_Read
            // 
            this.bt_Read.Location = new System.Drawing.Point(40, 320);
            this.bt_Read.Name = "bt_Read";
            this.bt_Read.Size = new System.Drawing.Size(97, 23);
            this.bt_Read.TabIndex = 5;
            this.bt_Read.Text = "読込";
            this.bt_Read.UseVisualStyleBackColor = true;
            this.bt_Read.Click += new System.EventHandler(this.bt_Read_Click);
            // 
            // bt_Write
            // 
            this.bt_Write.Location = new System.Drawing.Point(160, 320);
            this.bt_Write.Name = "bt_Write";
            this.bt_Write.Size = new System.Drawing.Size(97, 23);
            this.bt_Write.TabIndex = 6;
            this.bt_Write.Text = "書込";
            this.bt_Write.UseVisualStyleBackColor = true;
            this.bt_Write.Click += new System.EventHandler(this.bt_Write_Click);
            // 
            // FormSerialEnv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 396);
            this.Controls.Add(this.bt_Write);
            this.Controls.Add(this.bt_Read);
            this.Controls.Add(this.lb_Rssi);
            this.Controls.Add(this.cb_bestchanel);
            this.Controls.Add(this.cb_Parity);
            this.Controls.Add(this.cb_Baudrate);
            this.Controls.Add(this.tb_ComName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSerialEnv";
            this.Text = "FormSerialEnv";
            this.TopLevel = false;
            this.Load += new System.EventHandler(this.FormSerialEnv_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
