using System;
using System.Diagnostics;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

namespace BrideFen
{
	public partial class frmMain : Form
	{
        public frmMain()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnMin = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.btnMenu_Home = new System.Windows.Forms.Label();
            this.btnMenu_Buy = new System.Windows.Forms.Label();
            this.btnMenu_Sell = new System.Windows.Forms.Label();
            this.btnMenu_Structure = new System.Windows.Forms.Label();
            this.btnMenu_Setting = new System.Windows.Forms.Label();
            this.btnMenu_Help = new System.Windows.Forms.Label();
            this.grbHomeBox = new System.Windows.Forms.GroupBox();
            this.lbHome_Stock = new System.Windows.Forms.Label();
            this.lbStat_Stock = new System.Windows.Forms.Label();
            this.lbHome_Bought = new System.Windows.Forms.Label();
            this.lbStat_Bought = new System.Windows.Forms.Label();
            this.lbHome_Sold = new System.Windows.Forms.Label();
            this.lbStat_Sold = new System.Windows.Forms.Label();
            this.lbHome_Orders = new System.Windows.Forms.Label();
            this.lbStat_Orders = new System.Windows.Forms.Label();
            this.picPortal = new System.Windows.Forms.PictureBox();
            this.grbBuy_Lic = new System.Windows.Forms.GroupBox();
            this.btnBuy_License = new System.Windows.Forms.LinkLabel();
            this.picBuy_One = new System.Windows.Forms.PictureBox();
            this.picBuy_Two = new System.Windows.Forms.PictureBox();
            this.picBuy_Three = new System.Windows.Forms.PictureBox();
            this.picBuy_Four = new System.Windows.Forms.PictureBox();
            this.rbTb2_Filter_Curr = new System.Windows.Forms.RadioButton();
            this.rbTb2_Filter_End = new System.Windows.Forms.RadioButton();
            this.btnTb2_Refresh = new System.Windows.Forms.LinkLabel();
            this.table2 = new XPTable.Models.Table();
            this.picBuy_Opt1 = new System.Windows.Forms.PictureBox();
            this.btnBuy_Opt1 = new System.Windows.Forms.LinkLabel();
            this.picBuy_Opt2 = new System.Windows.Forms.PictureBox();
            this.btnBuy_Opt2 = new System.Windows.Forms.LinkLabel();
            this.grbSell_Lic = new System.Windows.Forms.GroupBox();
            this.rbTb1_Filter_Curr = new System.Windows.Forms.RadioButton();
            this.rbTb1_Filter_End = new System.Windows.Forms.RadioButton();
            this.btnTb1_Refresh = new System.Windows.Forms.LinkLabel();
            this.table1 = new XPTable.Models.Table();
            this.picSell_Opt1 = new System.Windows.Forms.PictureBox();
            this.btnSell_Opt1 = new System.Windows.Forms.LinkLabel();
            this.picSell_Opt2 = new System.Windows.Forms.PictureBox();
            this.btnSell_Opt2 = new System.Windows.Forms.LinkLabel();
            this.grbNetwork = new System.Windows.Forms.GroupBox();
            this.imgNetwork = new System.Windows.Forms.ImageList(this.components);
            this.treeNetwork = new System.Windows.Forms.TreeView();
            this.btnNet_Refresh = new System.Windows.Forms.LinkLabel();
            this.grbSetting = new System.Windows.Forms.GroupBox();
            this.lbSetPass = new System.Windows.Forms.Label();
            this.txtSetPass = new System.Windows.Forms.TextBox();
            this.lbSetPass2 = new System.Windows.Forms.Label();
            this.txtSetPass2 = new System.Windows.Forms.TextBox();
            this.lbSetMail = new System.Windows.Forms.Label();
            this.txtSetMail = new System.Windows.Forms.TextBox();
            this.lbSetWMZ = new System.Windows.Forms.Label();
            this.txtSetWMZ = new System.Windows.Forms.TextBox();
            this.lbSetICQ = new System.Windows.Forms.Label();
            this.txtSetICQ = new System.Windows.Forms.TextBox();
            this.lbSetSkype = new System.Windows.Forms.Label();
            this.txtSetSkype = new System.Windows.Forms.TextBox();
            this.lbSetURL = new System.Windows.Forms.Label();
            this.txtSetURL = new System.Windows.Forms.TextBox();
            this.btnSetPass = new System.Windows.Forms.LinkLabel();
            this.btnSetMail = new System.Windows.Forms.LinkLabel();
            this.btnSetWMZ = new System.Windows.Forms.LinkLabel();
            this.btnSetData = new System.Windows.Forms.LinkLabel();
            this.btnSetRecovery = new System.Windows.Forms.LinkLabel();
            this.tmrStat = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.btnMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPortal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_One)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Two)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Three)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Four)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Opt1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Opt2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSell_Opt1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSell_Opt2)).BeginInit();
            this.grbHomeBox.SuspendLayout();
            this.grbBuy_Lic.SuspendLayout();
            this.grbSell_Lic.SuspendLayout();
            this.grbNetwork.SuspendLayout();
            this.grbSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnMin
            // 
            this.btnMin.BackgroundImage = global::BrideFen.Properties.Resources.min_normal;
            this.btnMin.Location = new System.Drawing.Point(708, 2);
            this.btnMin.Size = new System.Drawing.Size(28, 16);
            this.btnMin.TabStop = false;
            this.btnMin.Name = "btnMin";
            this.btnMin.Click += new System.EventHandler(this.btnMin_Click);
            this.btnMin.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMin_MouseMove);
            this.btnMin.MouseLeave += new System.EventHandler(this.btnMin_MouseLeave);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImage = global::BrideFen.Properties.Resources.close_normal;
            this.btnClose.Location = new System.Drawing.Point(736, 2);
            this.btnClose.Size = new System.Drawing.Size(44, 16);
            this.btnClose.TabStop = false;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseMove);
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            // 
            // btnMenu_Home
            // 
            this.btnMenu_Home.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu_Home.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMenu_Home.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnMenu_Home.Image = global::BrideFen.Properties.Resources.Icon_Home_32;
            this.btnMenu_Home.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMenu_Home.Location = new System.Drawing.Point(12, 36);
            this.btnMenu_Home.Size = new System.Drawing.Size(90, 60);
            this.btnMenu_Home.Text = "Главная";
            this.btnMenu_Home.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMenu_Home.Name = "btnMenu_Home";
            this.btnMenu_Home.Click += new System.EventHandler(this.btnMenu_Home_Click);
            // 
            // btnMenu_Buy
            // 
            this.btnMenu_Buy.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu_Buy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMenu_Buy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnMenu_Buy.Image = global::BrideFen.Properties.Resources.Icon_Buy_32;
            this.btnMenu_Buy.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMenu_Buy.Location = new System.Drawing.Point(108, 36);
            this.btnMenu_Buy.Size = new System.Drawing.Size(90, 60);
            this.btnMenu_Buy.Text = "Покупка";
            this.btnMenu_Buy.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMenu_Buy.Name = "btnMenu_Buy";
            this.btnMenu_Buy.Click += new System.EventHandler(this.btnMenu_Buy_Click);
            // 
            // btnMenu_Sell
            // 
            this.btnMenu_Sell.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu_Sell.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMenu_Sell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnMenu_Sell.Image = global::BrideFen.Properties.Resources.Icon_Sell_32;
            this.btnMenu_Sell.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMenu_Sell.Location = new System.Drawing.Point(204, 36);
            this.btnMenu_Sell.Size = new System.Drawing.Size(90, 60);
            this.btnMenu_Sell.Text = "Продажа";
            this.btnMenu_Sell.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMenu_Sell.Name = "btnMenu_Sell";
            this.btnMenu_Sell.Click += new System.EventHandler(this.btnMenu_Sell_Click);
            // 
            // btnMenu_Structure
            // 
            this.btnMenu_Structure.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu_Structure.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMenu_Structure.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnMenu_Structure.Image = global::BrideFen.Properties.Resources.Icon_Profile_32;
            this.btnMenu_Structure.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMenu_Structure.Location = new System.Drawing.Point(300, 36);
            this.btnMenu_Structure.Size = new System.Drawing.Size(90, 60);
            this.btnMenu_Structure.Text = "Сеть";
            this.btnMenu_Structure.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMenu_Structure.Name = "btnMenu_Structure";
            this.btnMenu_Structure.Click += new System.EventHandler(this.btnMenu_Structure_Click);
            // 
            // btnMenu_Setting
            // 
            this.btnMenu_Setting.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu_Setting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMenu_Setting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnMenu_Setting.Image = global::BrideFen.Properties.Resources.Icon_Set_32;
            this.btnMenu_Setting.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMenu_Setting.Location = new System.Drawing.Point(396, 36);
            this.btnMenu_Setting.Size = new System.Drawing.Size(90, 60);
            this.btnMenu_Setting.Text = "Настройки";
            this.btnMenu_Setting.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMenu_Setting.Name = "btnMenu_Setting";
            this.btnMenu_Setting.Click += new System.EventHandler(this.btnMenu_Setting_Click);
            // 
            // btnMenu_Help
            // 
            this.btnMenu_Help.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu_Help.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMenu_Help.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnMenu_Help.Image = global::BrideFen.Properties.Resources.Icon_Help_32;
            this.btnMenu_Help.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnMenu_Help.Location = new System.Drawing.Point(492, 36);
            this.btnMenu_Help.Size = new System.Drawing.Size(90, 60);
            this.btnMenu_Help.Text = "Справка";
            this.btnMenu_Help.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMenu_Help.Name = "btnMenu_Help";
            this.btnMenu_Help.Click += new System.EventHandler(this.btnMenu_Help_Click);
            // 
            // grbHomeBox
            // 
            this.grbHomeBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.grbHomeBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grbHomeBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.grbHomeBox.Location = new System.Drawing.Point(12, 104);
            this.grbHomeBox.Size = new System.Drawing.Size(756, 448);
            this.grbHomeBox.Text = "Главная";
            this.grbHomeBox.Visible = false;
            this.grbHomeBox.Controls.Add(this.lbHome_Stock);
            this.grbHomeBox.Controls.Add(this.lbStat_Stock);
            this.grbHomeBox.Controls.Add(this.lbHome_Bought);
            this.grbHomeBox.Controls.Add(this.lbStat_Bought);
            this.grbHomeBox.Controls.Add(this.lbHome_Sold);
            this.grbHomeBox.Controls.Add(this.lbStat_Sold);
            this.grbHomeBox.Controls.Add(this.lbHome_Orders);
            this.grbHomeBox.Controls.Add(this.lbStat_Orders);
            this.grbHomeBox.Controls.Add(this.picPortal);
            this.grbHomeBox.Name = "grbHomeBox";
            // 
            // lbHome_Stock
            // 
            this.lbHome_Stock.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHome_Stock.AutoSize = true;
            this.lbHome_Stock.BackColor = System.Drawing.Color.Transparent;
            this.lbHome_Stock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbHome_Stock.Location = new System.Drawing.Point(12, 28);
            this.lbHome_Stock.Text = "Лицензий в наличии:";
            this.lbHome_Stock.Name = "lbHome_Stock";
            // 
            // lbStat_Stock
            // 
            this.lbStat_Stock.AutoSize = true;
            this.lbStat_Stock.BackColor = System.Drawing.Color.Transparent;
            this.lbStat_Stock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbStat_Stock.Location = new System.Drawing.Point(200, 28);
            this.lbStat_Stock.Text = "";
            this.lbStat_Stock.Name = "lbStat_Stock";
            // 
            // lbHome_Bought
            // 
            this.lbHome_Bought.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHome_Bought.AutoSize = true;
            this.lbHome_Bought.BackColor = System.Drawing.Color.Transparent;
            this.lbHome_Bought.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbHome_Bought.Location = new System.Drawing.Point(12, 56);
            this.lbHome_Bought.Text = "Куплено лицензий:";
            this.lbHome_Bought.Name = "lbHome_Bought";
            // 
            // lbStat_Bought
            // 
            this.lbStat_Bought.AutoSize = true;
            this.lbStat_Bought.BackColor = System.Drawing.Color.Transparent;
            this.lbStat_Bought.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbStat_Bought.Location = new System.Drawing.Point(200, 56);
            this.lbStat_Bought.Text = "";
            this.lbStat_Bought.Name = "lbStat_Bought";
            // 
            // lbHome_Sold
            // 
            this.lbHome_Sold.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHome_Sold.AutoSize = true;
            this.lbHome_Sold.BackColor = System.Drawing.Color.Transparent;
            this.lbHome_Sold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbHome_Sold.Location = new System.Drawing.Point(12, 84);
            this.lbHome_Sold.Text = "Продано лицензий:";
            this.lbHome_Sold.Name = "lbHome_Sold";
            // 
            // lbStat_Sold
            // 
            this.lbStat_Sold.AutoSize = true;
            this.lbStat_Sold.BackColor = System.Drawing.Color.Transparent;
            this.lbStat_Sold.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbStat_Sold.Location = new System.Drawing.Point(200, 84);
            this.lbStat_Sold.Text = "";
            this.lbStat_Sold.Name = "lbStat_Sold";
            // 
            // lbHome_Orders
            // 
            this.lbHome_Orders.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHome_Orders.AutoSize = true;
            this.lbHome_Orders.BackColor = System.Drawing.Color.Transparent;
            this.lbHome_Orders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbHome_Orders.Location = new System.Drawing.Point(12, 112);
            this.lbHome_Orders.Text = "Текущие заявки клиентов:";
            this.lbHome_Orders.Name = "lbHome_Orders";
            // 
            // lbStat_Orders
            // 
            this.lbStat_Orders.AutoSize = true;
            this.lbStat_Orders.BackColor = System.Drawing.Color.Transparent;
            this.lbStat_Orders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbStat_Orders.Location = new System.Drawing.Point(200, 112);
            this.lbStat_Orders.Text = "";
            this.lbStat_Orders.Name = "lbStat_Orders";
            // 
            // picPortal
            // 
            this.picPortal.Image = global::BrideFen.Properties.Resources.back;
            this.picPortal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPortal.Location = new System.Drawing.Point(624, 356);
            this.picPortal.Size = new System.Drawing.Size(120, 80);
            this.picPortal.TabStop = false;
            this.picPortal.Name = "picPortal";
            this.picPortal.Click += new System.EventHandler(this.picPortal_Click);
            // 
            // grbBuy_Lic
            // 
            this.grbBuy_Lic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.grbBuy_Lic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grbBuy_Lic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.grbBuy_Lic.Location = new System.Drawing.Point(12, 104);
            this.grbBuy_Lic.Size = new System.Drawing.Size(756, 448);
            this.grbBuy_Lic.Text = "Покупка лицензий";
            this.grbBuy_Lic.Visible = false;
            this.grbBuy_Lic.Controls.Add(this.btnBuy_License);
            this.grbBuy_Lic.Controls.Add(this.picBuy_One);
            this.grbBuy_Lic.Controls.Add(this.picBuy_Two);
            this.grbBuy_Lic.Controls.Add(this.picBuy_Three);
            this.grbBuy_Lic.Controls.Add(this.picBuy_Four);
            this.grbBuy_Lic.Controls.Add(this.rbTb2_Filter_Curr);
            this.grbBuy_Lic.Controls.Add(this.rbTb2_Filter_End);
            this.grbBuy_Lic.Controls.Add(this.btnTb2_Refresh);
            this.grbBuy_Lic.Controls.Add(this.table2);
            this.grbBuy_Lic.Controls.Add(this.picBuy_Opt1);
            this.grbBuy_Lic.Controls.Add(this.btnBuy_Opt1);
            this.grbBuy_Lic.Controls.Add(this.picBuy_Opt2);
            this.grbBuy_Lic.Controls.Add(this.btnBuy_Opt2);
            this.grbBuy_Lic.Name = "grbBuy_Lic";
            // 
            // btnBuy_License
            // 
            this.btnBuy_License.AutoSize = true;
            this.btnBuy_License.BackColor = System.Drawing.Color.Transparent;
            this.btnBuy_License.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnBuy_License.Location = new System.Drawing.Point(12, 20);
            this.btnBuy_License.Text = "Заказать лицензию (обновить):";
            this.btnBuy_License.Name = "btnBuy_License";
            this.btnBuy_License.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBuy_License_LinkClicked);
            // 
            // picBuy_One
            // 
            this.picBuy_One.Image = global::BrideFen.Properties.Resources.lic1_48_dis;
            this.picBuy_One.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBuy_One.Location = new System.Drawing.Point(12, 40);
            this.picBuy_One.Size = new System.Drawing.Size(48, 48);
            this.picBuy_One.TabStop = false;
            this.picBuy_One.Name = "picBuy_One";
            this.picBuy_One.Click += new System.EventHandler(this.picBuy_One_Click);
            // 
            // picBuy_Two
            // 
            this.picBuy_Two.Image = global::BrideFen.Properties.Resources.lic2_48_dis;
            this.picBuy_Two.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBuy_Two.Location = new System.Drawing.Point(72, 40);
            this.picBuy_Two.Size = new System.Drawing.Size(48, 48);
            this.picBuy_Two.TabStop = false;
            this.picBuy_Two.Name = "picBuy_Two";
            this.picBuy_Two.Click += new System.EventHandler(this.picBuy_Two_Click);
            // 
            // picBuy_Three
            // 
            this.picBuy_Three.Image = global::BrideFen.Properties.Resources.lic3_48_dis;
            this.picBuy_Three.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBuy_Three.Location = new System.Drawing.Point(132, 40);
            this.picBuy_Three.Size = new System.Drawing.Size(48, 48);
            this.picBuy_Three.TabStop = false;
            this.picBuy_Three.Name = "picBuy_Three";
            this.picBuy_Three.Click += new System.EventHandler(this.picBuy_Three_Click);
            // 
            // picBuy_Four
            // 
            this.picBuy_Four.Image = global::BrideFen.Properties.Resources.lic4_48_dis;
            this.picBuy_Four.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBuy_Four.Location = new System.Drawing.Point(192, 40);
            this.picBuy_Four.Size = new System.Drawing.Size(48, 48);
            this.picBuy_Four.TabStop = false;
            this.picBuy_Four.Name = "picBuy_Four";
            this.picBuy_Four.Click += new System.EventHandler(this.picBuy_Four_Click);
            // 
            // rbTb2_Filter_Curr
            // 
            this.rbTb2_Filter_Curr.AutoSize = true;
            this.rbTb2_Filter_Curr.BackColor = System.Drawing.Color.Transparent;
            this.rbTb2_Filter_Curr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.rbTb2_Filter_Curr.Location = new System.Drawing.Point(12, 96);
            this.rbTb2_Filter_Curr.Text = "Текущие заявки";
            this.rbTb2_Filter_Curr.Name = "rbTb2_Filter_Curr";
            this.rbTb2_Filter_Curr.CheckedChanged += new System.EventHandler(this.rbTb2_Filter_Curr_CheckedChanged);
            // 
            // rbTb2_Filter_End
            // 
            this.rbTb2_Filter_End.AutoSize = true;
            this.rbTb2_Filter_End.BackColor = System.Drawing.Color.Transparent;
            this.rbTb2_Filter_End.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.rbTb2_Filter_End.Location = new System.Drawing.Point(160, 96);
            this.rbTb2_Filter_End.Text = "Завершенные заявки";
            this.rbTb2_Filter_End.Name = "rbTb2_Filter_End";
            this.rbTb2_Filter_End.CheckedChanged += new System.EventHandler(this.rbTb2_Filter_End_CheckedChanged);
            // 
            // btnTb2_Refresh
            // 
            this.btnTb2_Refresh.AutoSize = true;
            this.btnTb2_Refresh.BackColor = System.Drawing.Color.Transparent;
            this.btnTb2_Refresh.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnTb2_Refresh.Location = new System.Drawing.Point(680, 98);
            this.btnTb2_Refresh.Text = "Обновить";
            this.btnTb2_Refresh.Name = "btnTb2_Refresh";
            this.btnTb2_Refresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnTb2_Refresh_LinkClicked);
            // 
            // table2
            // 
            this.table2.Location = new System.Drawing.Point(12, 122);
            this.table2.Size = new System.Drawing.Size(732, 284);
            this.table2.Name = "table2";
            this.table2.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.table2_SelectionChanged);
            this.table2.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.table2_CellDoubleClick);
            this.table2.EndSort += new XPTable.Events.ColumnEventHandler(this.table2_EndSort);
            // 
            // picBuy_Opt1
            // 
            this.picBuy_Opt1.Location = new System.Drawing.Point(12, 414);
            this.picBuy_Opt1.Size = new System.Drawing.Size(24, 24);
            this.picBuy_Opt1.TabStop = false;
            this.picBuy_Opt1.Visible = false;
            this.picBuy_Opt1.Name = "picBuy_Opt1";
            // 
            // btnBuy_Opt1
            // 
            this.btnBuy_Opt1.AutoSize = true;
            this.btnBuy_Opt1.BackColor = System.Drawing.Color.Transparent;
            this.btnBuy_Opt1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnBuy_Opt1.Location = new System.Drawing.Point(40, 419);
            this.btnBuy_Opt1.Text = "";
            this.btnBuy_Opt1.Name = "btnBuy_Opt1";
            this.btnBuy_Opt1.Click += new System.EventHandler(this.btnBuy_Opt1_Click);
            // 
            // picBuy_Opt2
            // 
            this.picBuy_Opt2.Location = new System.Drawing.Point(260, 414);
            this.picBuy_Opt2.Size = new System.Drawing.Size(24, 24);
            this.picBuy_Opt2.TabStop = false;
            this.picBuy_Opt2.Visible = false;
            this.picBuy_Opt2.Name = "picBuy_Opt2";
            // 
            // btnBuy_Opt2
            // 
            this.btnBuy_Opt2.AutoSize = true;
            this.btnBuy_Opt2.BackColor = System.Drawing.Color.Transparent;
            this.btnBuy_Opt2.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnBuy_Opt2.Location = new System.Drawing.Point(288, 419);
            this.btnBuy_Opt2.Text = "";
            this.btnBuy_Opt2.Name = "btnBuy_Opt2";
            this.btnBuy_Opt2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBuy_Opt2_LinkClicked);
            // 
            // grbSell_Lic
            // 
            this.grbSell_Lic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.grbSell_Lic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grbSell_Lic.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.grbSell_Lic.Location = new System.Drawing.Point(12, 104);
            this.grbSell_Lic.Size = new System.Drawing.Size(756, 448);
            this.grbSell_Lic.Text = "Продажа лицензий";
            this.grbSell_Lic.Visible = false;
            this.grbSell_Lic.Controls.Add(this.rbTb1_Filter_Curr);
            this.grbSell_Lic.Controls.Add(this.rbTb1_Filter_End);
            this.grbSell_Lic.Controls.Add(this.btnTb1_Refresh);
            this.grbSell_Lic.Controls.Add(this.table1);
            this.grbSell_Lic.Controls.Add(this.picSell_Opt1);
            this.grbSell_Lic.Controls.Add(this.btnSell_Opt1);
            this.grbSell_Lic.Controls.Add(this.picSell_Opt2);
            this.grbSell_Lic.Controls.Add(this.btnSell_Opt2);
            this.grbSell_Lic.Name = "grbSell_Lic";
            // 
            // rbTb1_Filter_Curr
            // 
            this.rbTb1_Filter_Curr.AutoSize = true;
            this.rbTb1_Filter_Curr.BackColor = System.Drawing.Color.Transparent;
            this.rbTb1_Filter_Curr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.rbTb1_Filter_Curr.Location = new System.Drawing.Point(12, 22);
            this.rbTb1_Filter_Curr.Text = "Текущие заявки";
            this.rbTb1_Filter_Curr.Name = "rbTb1_Filter_Curr";
            this.rbTb1_Filter_Curr.CheckedChanged += new System.EventHandler(this.rbTb1_Filter_Curr_CheckedChanged);
            // 
            // rbTb1_Filter_End
            // 
            this.rbTb1_Filter_End.AutoSize = true;
            this.rbTb1_Filter_End.BackColor = System.Drawing.Color.Transparent;
            this.rbTb1_Filter_End.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.rbTb1_Filter_End.Location = new System.Drawing.Point(160, 22);
            this.rbTb1_Filter_End.Text = "Завершенные заявки";
            this.rbTb1_Filter_End.Name = "rbTb1_Filter_End";
            this.rbTb1_Filter_End.CheckedChanged += new System.EventHandler(this.rbTb1_Filter_End_CheckedChanged);
            // 
            // btnTb1_Refresh
            // 
            this.btnTb1_Refresh.AutoSize = true;
            this.btnTb1_Refresh.BackColor = System.Drawing.Color.Transparent;
            this.btnTb1_Refresh.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnTb1_Refresh.Location = new System.Drawing.Point(680, 24);
            this.btnTb1_Refresh.Text = "Обновить";
            this.btnTb1_Refresh.Name = "btnTb1_Refresh";
            this.btnTb1_Refresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnTb1_Refresh_LinkClicked);
            // 
            // table1
            // 
            this.table1.Location = new System.Drawing.Point(12, 48);
            this.table1.Size = new System.Drawing.Size(732, 358);
            this.table1.Name = "table1";
            this.table1.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.table1_SelectionChanged);
            this.table1.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.table1_CellDoubleClick);
            this.table1.EndSort += new XPTable.Events.ColumnEventHandler(this.table1_EndSort);
            // 
            // picSell_Opt1
            // 
            this.picSell_Opt1.Location = new System.Drawing.Point(12, 414);
            this.picSell_Opt1.Size = new System.Drawing.Size(24, 24);
            this.picSell_Opt1.TabStop = false;
            this.picSell_Opt1.Visible = false;
            this.picSell_Opt1.Name = "picSell_Opt1";
            // 
            // btnSell_Opt1
            // 
            this.btnSell_Opt1.AutoSize = true;
            this.btnSell_Opt1.BackColor = System.Drawing.Color.Transparent;
            this.btnSell_Opt1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnSell_Opt1.Location = new System.Drawing.Point(40, 419);
            this.btnSell_Opt1.Text = "";
            this.btnSell_Opt1.Name = "btnSell_Opt1";
            this.btnSell_Opt1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnSell_Opt1_LinkClicked);
            // 
            // picSell_Opt2
            // 
            this.picSell_Opt2.Location = new System.Drawing.Point(260, 414);
            this.picSell_Opt2.Size = new System.Drawing.Size(24, 24);
            this.picSell_Opt2.TabStop = false;
            this.picSell_Opt2.Visible = false;
            this.picSell_Opt2.Name = "picSell_Opt2";
            // 
            // btnSell_Opt2
            // 
            this.btnSell_Opt2.AutoSize = true;
            this.btnSell_Opt2.BackColor = System.Drawing.Color.Transparent;
            this.btnSell_Opt2.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnSell_Opt2.Location = new System.Drawing.Point(288, 419);
            this.btnSell_Opt2.Text = "";
            this.btnSell_Opt2.Name = "btnSell_Opt2";
            this.btnSell_Opt2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnSell_Opt2_LinkClicked);
            // 
            // grbNetwork
            // 
            this.grbNetwork.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.grbNetwork.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grbNetwork.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.grbNetwork.Location = new System.Drawing.Point(12, 104);
            this.grbNetwork.Size = new System.Drawing.Size(756, 448);
            this.grbNetwork.Text = "Структура сети";
            this.grbNetwork.Visible = false;
            this.grbNetwork.Controls.Add(this.treeNetwork);
            this.grbNetwork.Controls.Add(this.btnNet_Refresh);
            this.grbNetwork.Name = "grbNetwork";
            // 
            // imgNetwork
            // 
            this.imgNetwork.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgNetwork.ImageSize = new System.Drawing.Size(24, 24);
            this.imgNetwork.Images.Add(global::BrideFen.Properties.Resources.client_24);
            this.imgNetwork.Images.Add(global::BrideFen.Properties.Resources.sponsor_24);
            this.imgNetwork.Images.Add(global::BrideFen.Properties.Resources.key_24);
            // 
            // treeNetwork
            // 
            this.treeNetwork.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(202)))), ((int)(((byte)(225)))));
            this.treeNetwork.ImageList = this.imgNetwork;
            this.treeNetwork.Location = new System.Drawing.Point(12, 22);
            this.treeNetwork.Size = new System.Drawing.Size(732, 384);
            this.treeNetwork.Name = "treeNetwork";
            // 
            // btnNet_Refresh
            // 
            this.btnNet_Refresh.AutoSize = true;
            this.btnNet_Refresh.BackColor = System.Drawing.Color.Transparent;
            this.btnNet_Refresh.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnNet_Refresh.Location = new System.Drawing.Point(12, 419);
            this.btnNet_Refresh.Text = "Обновить";
            this.btnNet_Refresh.Name = "btnNet_Refresh";
            this.btnNet_Refresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnNet_Refresh_LinkClicked);
            // 
            // grbSetting
            // 
            this.grbSetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.grbSetting.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.grbSetting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.grbSetting.Location = new System.Drawing.Point(12, 104);
            this.grbSetting.Size = new System.Drawing.Size(756, 448);
            this.grbSetting.Text = "Настройки";
            this.grbSetting.Visible = false;
            this.grbSetting.Controls.Add(this.lbSetPass);
            this.grbSetting.Controls.Add(this.txtSetPass);
            this.grbSetting.Controls.Add(this.lbSetPass2);
            this.grbSetting.Controls.Add(this.txtSetPass2);
            this.grbSetting.Controls.Add(this.lbSetMail);
            this.grbSetting.Controls.Add(this.txtSetMail);
            this.grbSetting.Controls.Add(this.lbSetWMZ);
            this.grbSetting.Controls.Add(this.txtSetWMZ);
            this.grbSetting.Controls.Add(this.lbSetICQ);
            this.grbSetting.Controls.Add(this.txtSetICQ);
            this.grbSetting.Controls.Add(this.lbSetSkype);
            this.grbSetting.Controls.Add(this.txtSetSkype);
            this.grbSetting.Controls.Add(this.lbSetURL);
            this.grbSetting.Controls.Add(this.txtSetURL);
            this.grbSetting.Controls.Add(this.btnSetPass);
            this.grbSetting.Controls.Add(this.btnSetMail);
            this.grbSetting.Controls.Add(this.btnSetWMZ);
            this.grbSetting.Controls.Add(this.btnSetData);
            this.grbSetting.Controls.Add(this.btnSetRecovery);
            this.grbSetting.Name = "grbSetting";
            // 
            // lbSetPass
            // 
            this.lbSetPass.AutoSize = true;
            this.lbSetPass.BackColor = System.Drawing.Color.Transparent;
            this.lbSetPass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSetPass.Location = new System.Drawing.Point(12, 31);
            this.lbSetPass.Text = "Новый пароль:";
            this.lbSetPass.Name = "lbSetPass";
            // 
            // txtSetPass
            // 
            this.txtSetPass.Location = new System.Drawing.Point(130, 28);
            this.txtSetPass.Size = new System.Drawing.Size(240, 20);
            this.txtSetPass.PasswordChar = '*';
            this.txtSetPass.Name = "txtSetPass";
            // 
            // lbSetPass2
            // 
            this.lbSetPass2.AutoSize = true;
            this.lbSetPass2.BackColor = System.Drawing.Color.Transparent;
            this.lbSetPass2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSetPass2.Location = new System.Drawing.Point(12, 61);
            this.lbSetPass2.Text = "Повтор пароля:";
            this.lbSetPass2.Name = "lbSetPass2";
            // 
            // txtSetPass2
            // 
            this.txtSetPass2.Location = new System.Drawing.Point(130, 58);
            this.txtSetPass2.Size = new System.Drawing.Size(240, 20);
            this.txtSetPass2.PasswordChar = '*';
            this.txtSetPass2.Name = "txtSetPass2";
            // 
            // lbSetMail
            // 
            this.lbSetMail.AutoSize = true;
            this.lbSetMail.BackColor = System.Drawing.Color.Transparent;
            this.lbSetMail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSetMail.Location = new System.Drawing.Point(12, 91);
            this.lbSetMail.Text = "E-Mail:";
            this.lbSetMail.Name = "lbSetMail";
            // 
            // txtSetMail
            // 
            this.txtSetMail.Location = new System.Drawing.Point(130, 88);
            this.txtSetMail.Size = new System.Drawing.Size(240, 20);
            this.txtSetMail.Name = "txtSetMail";
            // 
            // lbSetWMZ
            // 
            this.lbSetWMZ.AutoSize = true;
            this.lbSetWMZ.BackColor = System.Drawing.Color.Transparent;
            this.lbSetWMZ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSetWMZ.Location = new System.Drawing.Point(12, 121);
            this.lbSetWMZ.Text = "WMZ-кошелек:";
            this.lbSetWMZ.Name = "lbSetWMZ";
            // 
            // txtSetWMZ
            // 
            this.txtSetWMZ.Location = new System.Drawing.Point(130, 118);
            this.txtSetWMZ.Size = new System.Drawing.Size(240, 20);
            this.txtSetWMZ.Name = "txtSetWMZ";
            // 
            // lbSetICQ
            // 
            this.lbSetICQ.AutoSize = true;
            this.lbSetICQ.BackColor = System.Drawing.Color.Transparent;
            this.lbSetICQ.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSetICQ.Location = new System.Drawing.Point(12, 151);
            this.lbSetICQ.Text = "ICQ:";
            this.lbSetICQ.Name = "lbSetICQ";
            // 
            // txtSetICQ
            // 
            this.txtSetICQ.Location = new System.Drawing.Point(130, 148);
            this.txtSetICQ.Size = new System.Drawing.Size(240, 20);
            this.txtSetICQ.Name = "txtSetICQ";
            // 
            // lbSetSkype
            // 
            this.lbSetSkype.AutoSize = true;
            this.lbSetSkype.BackColor = System.Drawing.Color.Transparent;
            this.lbSetSkype.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSetSkype.Location = new System.Drawing.Point(12, 181);
            this.lbSetSkype.Text = "Skype:";
            this.lbSetSkype.Name = "lbSetSkype";
            // 
            // txtSetSkype
            // 
            this.txtSetSkype.Location = new System.Drawing.Point(130, 178);
            this.txtSetSkype.Size = new System.Drawing.Size(240, 20);
            this.txtSetSkype.Name = "txtSetSkype";
            // 
            // lbSetURL
            // 
            this.lbSetURL.AutoSize = true;
            this.lbSetURL.BackColor = System.Drawing.Color.Transparent;
            this.lbSetURL.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.lbSetURL.Location = new System.Drawing.Point(12, 211);
            this.lbSetURL.Text = "URL:";
            this.lbSetURL.Name = "lbSetURL";
            // 
            // txtSetURL
            // 
            this.txtSetURL.Location = new System.Drawing.Point(130, 208);
            this.txtSetURL.Size = new System.Drawing.Size(240, 20);
            this.txtSetURL.Name = "txtSetURL";
            // 
            // btnSetPass
            // 
            this.btnSetPass.BackColor = System.Drawing.Color.Transparent;
            this.btnSetPass.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnSetPass.Location = new System.Drawing.Point(384, 61);
            this.btnSetPass.Size = new System.Drawing.Size(200, 17);
            this.btnSetPass.Text = "Сменить пароль";
            this.btnSetPass.Name = "btnSetPass";
            this.btnSetPass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnSetPass_LinkClicked);
            // 
            // btnSetMail
            // 
            this.btnSetMail.BackColor = System.Drawing.Color.Transparent;
            this.btnSetMail.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnSetMail.Location = new System.Drawing.Point(382, 91);
            this.btnSetMail.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnSetMail.Size = new System.Drawing.Size(200, 17);
            this.btnSetMail.Text = "Сменить E-Mail";
            this.btnSetMail.Name = "btnSetMail";
            this.btnSetMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnSetMail_LinkClicked);
            // 
            // btnSetWMZ
            // 
            this.btnSetWMZ.BackColor = System.Drawing.Color.Transparent;
            this.btnSetWMZ.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnSetWMZ.Location = new System.Drawing.Point(382, 121);
            this.btnSetWMZ.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btnSetWMZ.Size = new System.Drawing.Size(200, 17);
            this.btnSetWMZ.Text = "Сменить кошелек";
            this.btnSetWMZ.Name = "btnSetWMZ";
            this.btnSetWMZ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnSetWMZ_LinkClicked);
            // 
            // btnSetData
            // 
            this.btnSetData.BackColor = System.Drawing.Color.Transparent;
            this.btnSetData.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnSetData.Location = new System.Drawing.Point(384, 211);
            this.btnSetData.Size = new System.Drawing.Size(200, 17);
            this.btnSetData.Text = "Сменить данные";
            this.btnSetData.Name = "btnSetData";
            this.btnSetData.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnSetData_LinkClicked);
            // 
            // btnSetRecovery
            // 
            this.btnSetRecovery.BackColor = System.Drawing.Color.Transparent;
            this.btnSetRecovery.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(94)))), ((int)(((byte)(168)))));
            this.btnSetRecovery.Location = new System.Drawing.Point(12, 250);
            this.btnSetRecovery.Size = new System.Drawing.Size(300, 17);
            this.btnSetRecovery.Text = "Сохранить файл восстановления аккаунта";
            this.btnSetRecovery.Name = "btnSetRecovery";
            this.btnSetRecovery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnSetRecovery_LinkClicked);
            // 
            // tmrStat
            // 
            this.tmrStat.Interval = 60000;
            this.tmrStat.Tick += new System.EventHandler(this.tmrStat_Tick);
            // 
            // frmMain
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(216)))));
            this.ClientSize = new System.Drawing.Size(780, 564);
            this.Controls.Add(this.btnMin);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnMenu_Home);
            this.Controls.Add(this.btnMenu_Buy);
            this.Controls.Add(this.btnMenu_Sell);
            this.Controls.Add(this.btnMenu_Structure);
            this.Controls.Add(this.btnMenu_Setting);
            this.Controls.Add(this.btnMenu_Help);
            this.Controls.Add(this.grbHomeBox);
            this.Controls.Add(this.grbBuy_Lic);
            this.Controls.Add(this.grbSell_Lic);
            this.Controls.Add(this.grbNetwork);
            this.Controls.Add(this.grbSetting);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BrideFen";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmMain_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.btnMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPortal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_One)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Two)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Three)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Four)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Opt1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBuy_Opt2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSell_Opt1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSell_Opt2)).EndInit();
            this.grbHomeBox.ResumeLayout(false);
            this.grbHomeBox.PerformLayout();
            this.grbBuy_Lic.ResumeLayout(false);
            this.grbBuy_Lic.PerformLayout();
            this.grbSell_Lic.ResumeLayout(false);
            this.grbSell_Lic.PerformLayout();
            this.grbNetwork.ResumeLayout(false);
            this.grbNetwork.PerformLayout();
            this.grbSetting.ResumeLayout(false);
            this.grbSetting.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox btnMin;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.Label btnMenu_Home;
        private System.Windows.Forms.Label btnMenu_Buy;
        private System.Windows.Forms.Label btnMenu_Sell;
        private System.Windows.Forms.Label btnMenu_Structure;
        private System.Windows.Forms.Label btnMenu_Setting;
        private System.Windows.Forms.Label btnMenu_Help;
        private System.Windows.Forms.GroupBox grbHomeBox;
        private System.Windows.Forms.Label lbHome_Stock;
        private System.Windows.Forms.Label lbStat_Stock;
        private System.Windows.Forms.Label lbHome_Bought;
        private System.Windows.Forms.Label lbStat_Bought;
        private System.Windows.Forms.Label lbHome_Sold;
        private System.Windows.Forms.Label lbStat_Sold;
        private System.Windows.Forms.Label lbHome_Orders;
        private System.Windows.Forms.Label lbStat_Orders;
        private System.Windows.Forms.PictureBox picPortal;
        private System.Windows.Forms.GroupBox grbBuy_Lic;
        private System.Windows.Forms.LinkLabel btnBuy_License;
        private System.Windows.Forms.PictureBox picBuy_One;
        private System.Windows.Forms.PictureBox picBuy_Two;
        private System.Windows.Forms.PictureBox picBuy_Three;
        private System.Windows.Forms.PictureBox picBuy_Four;
        private System.Windows.Forms.RadioButton rbTb2_Filter_Curr;
        private System.Windows.Forms.RadioButton rbTb2_Filter_End;
        private System.Windows.Forms.LinkLabel btnTb2_Refresh;
        private XPTable.Models.Table table2;
        private System.Windows.Forms.PictureBox picBuy_Opt1;
        private System.Windows.Forms.LinkLabel btnBuy_Opt1;
        private System.Windows.Forms.PictureBox picBuy_Opt2;
        private System.Windows.Forms.LinkLabel btnBuy_Opt2;
        private System.Windows.Forms.GroupBox grbSell_Lic;
        private System.Windows.Forms.RadioButton rbTb1_Filter_Curr;
        private System.Windows.Forms.RadioButton rbTb1_Filter_End;
        private System.Windows.Forms.LinkLabel btnTb1_Refresh;
        private XPTable.Models.Table table1;
        private System.Windows.Forms.PictureBox picSell_Opt1;
        private System.Windows.Forms.LinkLabel btnSell_Opt1;
        private System.Windows.Forms.PictureBox picSell_Opt2;
        private System.Windows.Forms.LinkLabel btnSell_Opt2;
        private System.Windows.Forms.GroupBox grbNetwork;
        private System.Windows.Forms.ImageList imgNetwork;
        private System.Windows.Forms.TreeView treeNetwork;
        private System.Windows.Forms.LinkLabel btnNet_Refresh;
        private System.Windows.Forms.GroupBox grbSetting;
        private System.Windows.Forms.Label lbSetPass;
        private System.Windows.Forms.TextBox txtSetPass;
        private System.Windows.Forms.Label lbSetPass2;
        private System.Windows.Forms.TextBox txtSetPass2;
        private System.Windows.Forms.Label lbSetMail;
        private System.Windows.Forms.TextBox txtSetMail;
        private System.Windows.Forms.Label lbSetWMZ;
        private System.Windows.Forms.TextBox txtSetWMZ;
        private System.Windows.Forms.Label lbSetICQ;
        private System.Windows.Forms.TextBox txtSetICQ;
        private System.Windows.Forms.Label lbSetSkype;
        private System.Windows.Forms.TextBox txtSetSkype;
        private System.Windows.Forms.Label lbSetURL;
        private System.Windows.Forms.TextBox txtSetURL;
        private System.Windows.Forms.LinkLabel btnSetPass;
        private System.Windows.Forms.LinkLabel btnSetMail;
        private System.Windows.Forms.LinkLabel btnSetWMZ;
        private System.Windows.Forms.LinkLabel btnSetData;
        private System.Windows.Forms.LinkLabel btnSetRecovery;
        private System.Windows.Forms.Timer tmrStat;

        private void table1_EndSort(object sender, ColumnEventArgs e)
        {
            this.table_DrawRows(ref this.table1);
        }

        private void table2_EndSort(object sender, ColumnEventArgs e)
        {
            this.table_DrawRows(ref this.table2);
        }

        private void rbTb1_Filter_Curr_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb1_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table1, "own", 1);
            }
        }

        private void rbTb1_Filter_End_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb1_Filter_End.Checked)
            {
                this.table_GetData(ref this.table1, "own", 2);
            }
        }

        private void btnTb1_Refresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.btnSell_Opt1.Visible = false;
            this.picSell_Opt1.Visible = false;
            this.btnSell_Opt2.Visible = false;
            this.picSell_Opt2.Visible = false;
            if (this.rbTb1_Filter_End.Checked)
            {
                this.table_GetData(ref this.table1, "own", 2);
            }
            if (this.rbTb1_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table1, "own", 1);
            }
        }

        private void rbTb2_Filter_Curr_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb2_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table2, "my", 1);
            }
        }

        private void rbTb2_Filter_End_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTb2_Filter_End.Checked)
            {
                this.table_GetData(ref this.table2, "my", 2);
            }
        }

        private void btnTb2_Refresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.btnBuy_Opt1.Visible = false;
            this.picBuy_Opt1.Visible = false;
            this.btnBuy_Opt2.Visible = false;
            this.picBuy_Opt2.Visible = false;
            if (this.rbTb2_Filter_End.Checked)
            {
                this.table_GetData(ref this.table2, "my", 2);
            }
            if (this.rbTb2_Filter_Curr.Checked)
            {
                this.table_GetData(ref this.table2, "my", 1);
            }
        }

        private void table2_CellDoubleClick(object sender, CellMouseEventArgs e)
        {
            var cell = (Cell)sender;
            if (cell.Index == 4)
            {
                var frm = new frmMessages
                {
                    intOrder = Convert.ToInt32(this.table2.SelectedItems[0].Cells[0].Tag)
                };
                frm.ShowDialog();
                frm.Dispose();
            }
        }

        private void table1_CellDoubleClick(object sender, CellMouseEventArgs e)
        {
            var cell = (Cell)sender;
            if (cell.Index == 4)
            {
                var frm = new frmMessages
                {
                    intOrder = Convert.ToInt32(this.table1.SelectedItems[0].Cells[0].Tag)
                };
                frm.ShowDialog();
                frm.Dispose();
            }
        }

        private void btnMenu_Home_Click(object sender, EventArgs e)
        {
            this.grbBuy_Lic.Visible = false;
            this.grbSell_Lic.Visible = false;
            this.grbSetting.Visible = false;
            this.grbNetwork.Visible = false;
            this.grbHomeBox.Visible = true;
            this.grbHomeBox.BringToFront();
        }

        private void tmrStat_Tick(object sender, EventArgs e)
        {
            var thread = new Thread(updateInfoBlocks);
            thread.Start();
            var iRes = 0;
            var sVer = Application.ProductVersion;
            var sUpdate = General.mfSVR_GetUpdate(sVer, ref iRes);
            if (sUpdate != null)
            {
                tmrStat.Stop();
                var fup = new frmUpdate
                {
                    sUpdLink = sUpdate[1],
                    sNewVer = sUpdate[0]
                };
                fup.ShowDialog();
                Close();
            }
        }

        private void btnMenu_Structure_Click(object sender, EventArgs e)
        {
            string[] sVet;
            int err_code = 0;
            var sTree = General.mfSVR_GetTree(ref err_code);
            if (sTree == null)
            {
                if (err_code == 0)
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (err_code == 1)
                {
                    MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                this.treeNetwork.Nodes.Clear();
                sVet = sTree[0].Split('|');
                this.treeNetwork.Nodes.Add("spon_" + sVet[1], sVet[2], 1, 1);
                sVet = sTree[1].Split('|');
                this.treeNetwork.Nodes["spon_" + sVet[0]].Nodes.Add(sVet[1], sVet[2], 2, 2);
                var sLicenses = "";
                for (var i = 2; i < sTree.Length; i++)
                {
                    sVet = sTree[i].Split('|');
                    sLicenses = "(";
                    if (sVet[3] != "-1")
                    {
                        sLicenses = sLicenses + "II - " + sVet[3] + "; ";
                    }
                    if (sVet[4] != "-1")
                    {
                        sLicenses = sLicenses + "III - " + sVet[4] + "; ";
                    }
                    if (sVet[5] != "-1")
                    {
                        sLicenses = sLicenses + "IV - " + sVet[5];
                    }
                    sLicenses += ")";
                    var treeNode = this.treeNetwork.Nodes.Find(sVet[0], true)[0];
                    treeNode.Nodes.Add(sVet[1], sVet[2] + sLicenses, 0, 0);
                }
                this.treeNetwork.ExpandAll();
                this.grbBuy_Lic.Visible = false;
                this.grbSell_Lic.Visible = false;
                this.grbHomeBox.Visible = false;
                this.grbSetting.Visible = false;
                this.grbNetwork.Visible = true;
                this.grbNetwork.BringToFront();
            }
        }

        private void btnNet_Refresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string[] sVet;
            int err_code = 0;
            var sTree = General.mfSVR_GetTree(ref err_code);
            if (sTree == null)
            {
                if (err_code == 0)
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (err_code == 1)
                {
                    MessageBox.Show("Ошибка в запросе! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("Неизвестная ошибка! Попробуйте позже.", "BrideFen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                this.treeNetwork.Nodes.Clear();
                sVet = sTree[0].Split('|');
                this.treeNetwork.Nodes.Add("spon_" + sVet[1], sVet[2], 1, 1);

                sVet = sTree[1].Split('|');
                this.treeNetwork.Nodes["spon_" + sVet[0]].Nodes.Add(sVet[1], sVet[2], 2, 2);

                var sLicenses = "";
                for (var i = 2; i < sTree.Length; i++)
                {
                    sVet = sTree[i].Split('|');
                    sLicenses = "(";
                    if (sVet[3] != "-1")
                    {
                        sLicenses = sLicenses + "II - " + sVet[3] + "; ";
                    }
                    if (sVet[4] != "-1")
                    {
                        sLicenses = sLicenses + "III - " + sVet[4] + "; ";
                    }
                    if (sVet[5] != "-1")
                    {
                        sLicenses = sLicenses + "IV - " + sVet[5];
                    }
                    sLicenses += ")";
                    var treeNode = this.treeNetwork.Nodes.Find(sVet[0], true)[0];
                    treeNode.Nodes.Add(sVet[1], sVet[2] + sLicenses, 0, 0);
                }
                this.treeNetwork.ExpandAll();
            }
        }

        private void btnMenu_Help_Click(object sender, EventArgs e)
        {
            General.HtmlHelp(this.Handle, Application.StartupPath + "\\BrideFen.chm::/welcome.html", 0, 0);
        }

        private void picPortal_Click(object sender, EventArgs e)
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo("IExplore.exe")
            {
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized
            };
            startInfo.Arguments = "www.vendor-portal.example";
            System.Diagnostics.Process.Start(startInfo);
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
