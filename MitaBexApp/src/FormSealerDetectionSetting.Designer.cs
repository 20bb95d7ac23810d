using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using MitaBex.MV;
using MitaBex.App;
using MitaBex.Controls;
using MitaBex.Math;

namespace MitaBex.App
{
	public partial class FormSealerDetectionSetting
	{
		/// <summary>
		/// 필요한 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		/// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 구성 요소 디자이너에서 생성한 코드

		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.kryptonSplitContainer1 = new ComponentFactory.Krypton.Toolkit.KryptonSplitContainer();
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.btSaveSetting = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.pgrid = new System.Windows.Forms.PropertyGrid();
			this.cbb_Images = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			this.btLoadImage = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addRegionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lvRegions = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
			this.btLoad = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.lbl_ProcessingTime = new MitaBex.Controls.SevenSegmentDisplay();
			this.lbl_crrIndex = new MitaBex.Controls.SevenSegmentDisplay();
			this.imgView = new MitaBex.Controls.ImageView();
			this.lb_Result = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).BeginInit();
			this.kryptonSplitContainer1.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).BeginInit();
			this.kryptonSplitContainer1.Panel2.SuspendLayout();
			this.kryptonSplitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbb_Images)).BeginInit();
			this.contextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgView)).BeginInit();
			this.SuspendLayout();
			// 
			// kryptonSplitContainer1
			// 
			this.kryptonSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
			this.kryptonSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonSplitContainer1.Location = new System.Drawing.Point(0, 0);
			this.kryptonSplitContainer1.Name = "kryptonSplitContainer1";
			// 
			// kryptonSplitContainer1.Panel1
			// 
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.lvRegions);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonLabel2);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.kryptonLabel1);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.btLoad);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.btSaveSetting);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.pgrid);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.cbb_Images);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.lbl_ProcessingTime);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.lbl_crrIndex);
			this.kryptonSplitContainer1.Panel1.Controls.Add(this.btLoadImage);
			// 
			// kryptonSplitContainer1.Panel2
			// 
			this.kryptonSplitContainer1.Panel2.Controls.Add(this.lb_Result);
			this.kryptonSplitContainer1.Panel2.Controls.Add(this.imgView);
			this.kryptonSplitContainer1.Size = new System.Drawing.Size(1516, 735);
			this.kryptonSplitContainer1.SplitterDistance = 390;
			this.kryptonSplitContainer1.TabIndex = 0;
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.kryptonLabel2.Location = new System.Drawing.Point(3, 523);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new System.Drawing.Size(54, 20);
			this.kryptonLabel2.TabIndex = 6;
			this.kryptonLabel2.Values.Text = "Regions";
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Location = new System.Drawing.Point(3, 69);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(117, 20);
			this.kryptonLabel1.TabIndex = 6;
			this.kryptonLabel1.Values.Text = "Detector properties";
			// 
			// btSaveSetting
			// 
			this.btSaveSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btSaveSetting.Location = new System.Drawing.Point(108, 698);
			this.btSaveSetting.Name = "btSaveSetting";
			this.btSaveSetting.Size = new System.Drawing.Size(99, 34);
			this.btSaveSetting.TabIndex = 4;
			this.btSaveSetting.Values.Text = "Save";
			this.btSaveSetting.Click += new System.EventHandler(this.btSaveSetting_Click);
			// 
			// pgrid
			// 
			this.pgrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pgrid.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pgrid.Location = new System.Drawing.Point(3, 95);
			this.pgrid.Name = "pgrid";
			this.pgrid.Size = new System.Drawing.Size(382, 422);
			this.pgrid.TabIndex = 3;
			this.pgrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgrid_PropertyValueChanged);
			// 
			// cbb_Images
			// 
			this.cbb_Images.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cbb_Images.DropDownWidth = 408;
			this.cbb_Images.Location = new System.Drawing.Point(3, 44);
			this.cbb_Images.Name = "cbb_Images";
			this.cbb_Images.Size = new System.Drawing.Size(382, 21);
			this.cbb_Images.TabIndex = 2;
			this.cbb_Images.Text = "Image list";
			this.cbb_Images.SelectedIndexChanged += new System.EventHandler(this.cbb_Images_SelectedIndexChanged);
			// 
			// btLoadImage
			// 
			this.btLoadImage.Location = new System.Drawing.Point(3, 3);
			this.btLoadImage.Name = "btLoadImage";
			this.btLoadImage.Size = new System.Drawing.Size(90, 35);
			this.btLoadImage.TabIndex = 0;
			this.btLoadImage.Values.Text = "Load images";
			this.btLoadImage.Click += new System.EventHandler(this.btLoadImage_Click);
			// 
			// contextMenu
			// 
			this.contextMenu.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.addRegionToolStripMenuItem});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(134, 48);
			// 
			// clearToolStripMenuItem
			// 
			this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
			this.clearToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.clearToolStripMenuItem.Text = "Clear";
			this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
			// 
			// addRegionToolStripMenuItem
			// 
			this.addRegionToolStripMenuItem.Name = "addRegionToolStripMenuItem";
			this.addRegionToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.addRegionToolStripMenuItem.Text = "Add region";
			this.addRegionToolStripMenuItem.Click += new System.EventHandler(this.addRegionToolStripMenuItem_Click);
			// 
			// lvRegions
			// 
			this.lvRegions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lvRegions.Location = new System.Drawing.Point(3, 549);
			this.lvRegions.Name = "lvRegions";
			this.lvRegions.Size = new System.Drawing.Size(381, 143);
			this.lvRegions.TabIndex = 7;
			// 
			// btLoad
			// 
			this.btLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btLoad.Location = new System.Drawing.Point(3, 698);
			this.btLoad.Name = "btLoad";
			this.btLoad.Size = new System.Drawing.Size(99, 34);
			this.btLoad.TabIndex = 4;
			this.btLoad.Values.Text = "Load";
			this.btLoad.Click += new System.EventHandler(this.btLoadSetting_Click);
			// 
			// lbl_ProcessingTime
			// 
			this.lbl_ProcessingTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lbl_ProcessingTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(198)))), ((int)(((byte)(78)))));
			this.lbl_ProcessingTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbl_ProcessingTime.Font = new System.Drawing.Font("DSEG7 Classic", 18F);
			this.lbl_ProcessingTime.FontSize = 18F;
			this.lbl_ProcessingTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(119)))));
			this.lbl_ProcessingTime.Location = new System.Drawing.Point(173, 3);
			this.lbl_ProcessingTime.Margin = new System.Windows.Forms.Padding(5, 10, 5, 10);
			this.lbl_ProcessingTime.Name = "lbl_ProcessingTime";
			this.lbl_ProcessingTime.NumberFormat = "0.00";
			this.lbl_ProcessingTime.Size = new System.Drawing.Size(211, 37);
			this.lbl_ProcessingTime.TabIndex = 1;
			this.lbl_ProcessingTime.Text = "1.00";
			this.lbl_ProcessingTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_ProcessingTime.Value = 1D;
			// 
			// lbl_crrIndex
			// 
			this.lbl_crrIndex.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(198)))), ((int)(((byte)(78)))));
			this.lbl_crrIndex.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbl_crrIndex.Font = new System.Drawing.Font("DSEG7 Classic", 18F);
			this.lbl_crrIndex.FontSize = 18F;
			this.lbl_crrIndex.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(119)))));
			this.lbl_crrIndex.Location = new System.Drawing.Point(101, 3);
			this.lbl_crrIndex.Margin = new System.Windows.Forms.Padding(5, 10, 5, 10);
			this.lbl_crrIndex.Name = "lbl_crrIndex";
			this.lbl_crrIndex.NumberFormat = "0";
			this.lbl_crrIndex.Size = new System.Drawing.Size(62, 37);
			this.lbl_crrIndex.TabIndex = 1;
			this.lbl_crrIndex.Text = "1";
			this.lbl_crrIndex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lbl_crrIndex.Value = 1D;
			// 
			// imgView
			// 
			this.imgView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.imgView.BackColor = System.Drawing.Color.Gray;
			this.imgView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.imgView.ContextMenuStrip = this.contextMenu;
			this.imgView.Location = new System.Drawing.Point(0, 0);
			this.imgView.Name = "imgView";
			this.imgView.Size = new System.Drawing.Size(944, 735);
			this.imgView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.imgView.TabIndex = 0;
			this.imgView.TabStop = false;
			// 
			// lb_Result
			// 
			this.lb_Result.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lb_Result.Location = new System.Drawing.Point(950, 3);
			this.lb_Result.Name = "lb_Result";
			this.lb_Result.Size = new System.Drawing.Size(168, 732);
			this.lb_Result.TabIndex = 7;
			// 
			// FormSealerDetectionSetting
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1516, 735);
			this.Controls.Add(this.kryptonSplitContainer1);
			this.Name = "FormSealerDetectionSetting";
			this.Text = "FormSealerDetectionSetting";
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel1)).EndInit();
			this.kryptonSplitContainer1.Panel1.ResumeLayout(false);
			this.kryptonSplitContainer1.Panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1.Panel2)).EndInit();
			this.kryptonSplitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.kryptonSplitContainer1)).EndInit();
			this.kryptonSplitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbb_Images)).EndInit();
			this.contextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.imgView)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private KryptonSplitContainer kryptonSplitContainer1;
		private KryptonButton btSaveSetting;
		private PropertyGrid pgrid;
		private KryptonComboBox cbb_Images;
		private SevenSegmentDisplay lbl_crrIndex;
		private KryptonButton btLoadImage;
		private ImageView imgView;
		private ContextMenuStrip contextMenu;
		private ToolStripMenuItem clearToolStripMenuItem;
		private ToolStripMenuItem addRegionToolStripMenuItem;
		private KryptonLabel kryptonLabel2;
		private KryptonLabel kryptonLabel1;
		private SevenSegmentDisplay lbl_ProcessingTime;
		private KryptonListBox lvRegions;
		private KryptonButton btLoad;
		private KryptonListBox lb_Result;
	}
}
