/*
 * Loads every readable image from a folder, lets the user draw a line on the selected image with
 * two mouse clicks, tunes a per-image path detector through the property grid, and stores extra
 * lines as regions for each image. The lists imgs, detectors and regions are parallel and share
 * one index, which is the combo box's selected index. btLoadImage_Click keeps them aligned by
 * clearing all three together and adding to all three together. Mouse, menu, property-grid and
 * selection events all end in detectCurrentImage, which draws the results onto a fresh copy of the
 * current image. Settings are saved and loaded as a JSON array with one node per image, each
 * holding "Detector" and "Region" entries.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MitaBex;
using MitaBex.Controls;
using MitaBex.Math;
using MitaBex.MV;
using Mat = MitaBex.MV.Image;

namespace MitaBex.App
{
	public partial class FormSealerDetectionSetting : Form
	{
		/// <summary>
		/// Start of the live line, in image pixel coordinates converted from the mouse position by
		/// toImgPoint.
		/// </summary>
		private Point2f p1;

		private Point2f p2;

		/// <summary>
		/// A value of 0 means the next click sets both endpoints. A value of 1 means the line is
		/// being drawn: mouse moves drag p2, and the next click fixes it.
		/// </summary>
		private int point_id;

		private Mat crrImg;

		/// <summary>
		/// The overlay image that detection results are drawn on. It is re-cloned from crrImg on
		/// every detection, so old overlays never pile up.
		/// </summary>
		private Mat vimg;

		/// <summary>
		/// Grayscale copy of the current image, built once per selection and used as the detector
		/// input.
		/// </summary>
		private Mat gimg;

		public FormSealerDetectionSetting()
		{
			this.InitializeComponent();
			this.cbb_Images.Items.Clear();
			// The first click sets both endpoints to the same point, so detection immediately runs
			// on a zero-length line.
			this.imgView.MouseClick += delegate(ImageView.MouseEventArgs e_)
			{
				switch (this.point_id)
				{
				case 0:
					this.p1 = (this.p2 = this.toImgPoint(e_.Location));
					this.point_id++;
					Logger.Debug("P1: " + this.p1.ToString());
					break;
				case 1:
					this.p2 = this.toImgPoint(e_.Location);
					this.point_id = 0;
					Logger.Debug("P2: " + this.p2.ToString());
					break;
				}
				this.detectCurrentImage();
			};
			this.imgView.MouseMove += delegate(object o_, MouseEventArgs e_)
			{
				if (this.point_id == 1)
				{
					Point2f point2f = this.toImgPoint(e_.Location) - this.p2;
					// Moves are compared by squared distance in image pixels, so anything within 5
					// pixels is ignored and detection does not rerun on every mouse event. For
					// example, a move of (3,4) gives 25, which is not greater than 25 and is
					// skipped.
					if (point2f.X * point2f.X + point2f.Y * point2f.Y > 25f)
					{
						this.p2 = this.toImgPoint(e_.Location);
						this.detectCurrentImage();
					}
				}
			};
		}

		private void btLoadImage_Click(object sender, EventArgs e)
		{
			try
			{
				string fileName = MitaBex.DialogUtils.ShowOpenImageFileDialog();
				if (fileName != "")
				{
					string directoryName = Path.GetDirectoryName(fileName);
					// Every file in the chosen file's folder is tried, not only the file the user
					// picked.
					string[] files = Directory.GetFiles(directoryName);
					this.cbb_Images.Items.Clear();
					this.imgs.Clear();
					this.detectors.Clear();
					this.regions.Clear();
					foreach (string text in files)
					{
						// Each image gets its own default detector and an empty region list at the
						// same index.
						Mat mat;
						try
						{
							mat = Mat.FromFile(text);
						}
						catch (Exception ex2)
						{
							// Files that cannot be read as images are skipped.
							Logger.Debug(text + ": " + ex2.Message);
							continue;
						}
						this.cbb_Images.Items.Add(text);
						this.imgs.Add(mat);
						this.detectors.Add(new PathDetector());
						this.regions.Add(new List<FormSealerDetectionSetting.Region>());
					}
					if (this.imgs.Count > 0)
					{
						this.cbb_Images.SelectedIndex = 0;
						// Calling the handler directly refreshes the view even when the change
						// event does not fire.
						this.cbb_Images_SelectedIndexChanged(null, null);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void cbb_Images_SelectedIndexChanged(object sender, EventArgs e)
		{
			int selectedIndex = this.cbb_Images.SelectedIndex;
			if (selectedIndex >= 0 && selectedIndex < this.imgs.Count)
			{
				// Resets the live line so points from the previous image do not carry over.
				this.p2 = (this.p1 = new Point2f(0f, 0f));
				PathDetector pathDetector = this.detectors[selectedIndex];
				this.pgrid.SelectedObject = pathDetector;
				this.lvRegions.Items.Clear();
				List<FormSealerDetectionSetting.Region> list = this.regions[selectedIndex];
				foreach (FormSealerDetectionSetting.Region region in list)
				{
					this.lvRegions.Items.Add(region.ToString());
				}
				this.crrImg = this.imgs[selectedIndex];
				this.vimg = (Mat)this.crrImg.Clone();
				this.gimg = this.vimg.ToGray();
				this.detectCurrentImage();
			}
		}

		private void detectCurrentImage()
		{
			try
			{
				int selectedIndex = this.cbb_Images.SelectedIndex;
				if (selectedIndex >= 0 && selectedIndex < this.imgs.Count)
				{
					PathDetector pathDetector = this.detectors[selectedIndex];
					List<FormSealerDetectionSetting.Region> list = this.regions[selectedIndex];
					this.lb_Result.Items.Clear();
					TicToc ticToc = new TicToc();
					this.vimg = (Mat)this.crrImg.Clone();
					int num = 0;
					foreach (FormSealerDetectionSetting.Region region in list)
					{
						this.lb_Result.Items.Add("Region_" + num++);
						// Detect both returns segments and draws on vimg. Each segment is listed
						// as its width (Right - Left) and its position.
						foreach (PathDetector_Segment pathDetector_Segment in pathDetector.Detect(this.gimg, region.P1, region.P2, this.vimg))
						{
							this.lb_Result.Items.Add(pathDetector_Segment.Right - pathDetector_Segment.Left + ", " + pathDetector_Segment.Position);
						}
					}
					// The live line is only drawn, not listed. The elapsed time includes it as
					// well as every stored region.
					pathDetector.Detect(this.gimg, this.p1, this.p2, this.vimg);
					this.lbl_ProcessingTime.Value = ticToc.Elapsed;
					this.imgView.SetImage(this.vimg);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void clearToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				int selectedIndex = this.cbb_Images.SelectedIndex;
				// With no selection the index is -1, the indexer throws, and the exception is
				// logged.
				this.regions[selectedIndex].Clear();
				this.lvRegions.Items.Clear();
				this.p2 = (this.p1 = new Point2f(0f, 0f));
				this.detectCurrentImage();
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
			GC.Collect();
		}

		private void addRegionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				int selectedIndex = this.cbb_Images.SelectedIndex;
				FormSealerDetectionSetting.Region region = new FormSealerDetectionSetting.Region();
				// A region snapshots the current live line, even a zero-length one.
				region.P1 = this.p1;
				region.P2 = this.p2;
				this.regions[selectedIndex].Add(region);
				this.lvRegions.Items.Add(region.ToString());
				this.detectCurrentImage();
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void pgrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			this.detectCurrentImage();
		}

		private void btLoadSetting_Click(object sender, EventArgs e)
		{
			try
			{
				string text = MitaBex.DialogUtils.ShowOpenJsonFileDialog();
				if (!(text == ""))
				{
					Json json = Json.ReadFromFile(text);
					if (!json.IsArray)
					{
						throw new Exception("Invalid setting file (not array)");
					}
					// Images must be loaded first, and the nodes are matched to images by position
					// in the folder listing.
					if (json.Count != this.imgs.Count)
					{
						throw new Exception("Invalid setting file (node count != image count)");
					}
					for (int i = 0; i < this.imgs.Count; i++)
					{
						Json json2 = json[i];
						// Detector objects are updated in place, so the property grid keeps
						// editing the same instances. Region lists are replaced entirely.
						this.detectors[i].Read(json2["Detector"]);
						Json json3 = json2["Region"];
						this.regions[i].Clear();
						for (int j = 0; j < json3.Count; j++)
						{
							this.regions[i].Add(json3[j].To<FormSealerDetectionSetting.Region>());
						}
					}
					this.cbb_Images.SelectedIndex = 0;
					this.cbb_Images_SelectedIndexChanged(null, null);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void btSaveSetting_Click(object sender, EventArgs e)
		{
			try
			{
				string text = MitaBex.DialogUtils.ShowSaveJsonFileDialog();
				if (!(text == ""))
				{
					Json json = new Json();
					// Nodes are written in imgs order, which is the shape btLoadSetting_Click
					// reads back.
					for (int i = 0; i < this.imgs.Count; i++)
					{
						Json json2 = json[i];
						json2["Detector"].From<PathDetector>(this.detectors[i]);
						Json json3 = json2["Region"];
						for (int j = 0; j < this.regions[i].Count; j++)
						{
							json3[j].From<FormSealerDetectionSetting.Region>(this.regions[i][j]);
						}
					}
					json.Save(text);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private Point2f toImgPoint(Point mouse_pos)
		{
			int selectedIndex = this.cbb_Images.SelectedIndex;
			if (selectedIndex < 0 || selectedIndex >= this.imgs.Count)
			{
				// With no valid image selected, every point maps to the origin.
				return new Point2f(0f, 0f);
			}
			float num = (float)this.imgs[selectedIndex].Width;
			float num2 = (float)this.imgs[selectedIndex].Height;
			// Undoes the zoom layout: the scale is the smaller of the two view/image ratios, and
			// the image is centered. For example, a 944x735 view with a 1000x500 image gives a
			// scale of 0.944 and offsets of (0, 131.5), so a click at (472,368) maps to (500,
			// about 250.5).
			float num3 = System.Math.Min((float)this.imgView.Width / num, (float)this.imgView.Height / num2);
			float num4 = ((float)this.imgView.Width - num * num3) / 2f;
			float num5 = ((float)this.imgView.Height - num2 * num3) / 2f;
			return new Point2f(((float)mouse_pos.X - num4) / num3, ((float)mouse_pos.Y - num5) / num3);
		}

		private List<Mat> imgs = new List<Mat>();

		private List<PathDetector> detectors = new List<PathDetector>();

		private string dir = "";

		private List<List<FormSealerDetectionSetting.Region>> regions = new List<List<FormSealerDetectionSetting.Region>>();

		/// <summary>
		/// One saved line on an image, serialized as "P1" and "P2" nodes.
		/// </summary>
		public class Region : IJsonSerializable
		{
			public Point2f P1 { get; set; }

			public Point2f P2 { get; set; }

			public override string ToString()
			{
				return "Region{P1: " + this.P1.ToString() + ", P2: " + this.P2.ToString() + "}";
			}

			void IJsonSerializable.Read(Json node)
			{
				this.P1 = node["P1"].To<Point2f>();
				this.P2 = node["P2"].To<Point2f>();
			}

			void IJsonSerializable.Write(Json node)
			{
				node["P1"].From<Point2f>(this.P1);
				node["P2"].From<Point2f>(this.P2);
			}
		}
	}
}
