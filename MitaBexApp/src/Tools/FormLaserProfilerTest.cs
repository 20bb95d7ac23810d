/*
 * Drives a laser profiler from a docked form: connect, capture on a timer, show the camera image
 * or the profile graph, collect calibration samples and run calibration. Each timer tick hands
 * Capture to the thread pool, and results reach the controls through BeginInvoke. In calib mode
 * Capture stores the newest calibration sample in _crrCalibSample, which the sample list then
 * copies into a newly added item. Profiler and pattern-detector settings are saved in the registry
 * as CBOR-encoded JSON.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using WeifenLuo.WinFormsUI.Docking;
using MitaBex.MV;
using MitaBex.HW;
using MitaBex.Math;
using System.Reflection;
using System.Linq.Expressions;
using Abeo.Controls.Common;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Abeo.Controls;
using MitaBex.Controls.Graph;
using MitaBex.Robotics;
using MitaBex.Dialogs;
using Image = MitaBex.MV.Image;

namespace MitaBex.App.Tools
{
	public partial class FormLaserProfilerTest : DockContent
	{
		#region Fields
		private LaserProfiler _profiler = new LaserProfiler();
		private LaserStripeDetector _laserDetector = new LaserStripeDetector();
		private CalibPatternDetector _calibPatternDetector = new CalibPatternDetector();

		private CameraDevice _camera = new CameraDevice();
		/// <summary>
		/// Newest sample captured in calib mode; written on the capture thread and read by the
		/// ItemAdded handler.
		/// </summary>
		private LaserProfiler.CalibSample _crrCalibSample = null;

		/// <summary>
		/// Set while a capture runs, so a tick that arrives meanwhile returns at once.
		/// </summary>
		private bool _busy = false;
		#endregion

		#region Constructors
		public FormLaserProfilerTest()
		{
			InitializeComponent();
			ReadCalibPatternDetectorSettings();
			// ProcessSample and Capture both use Series[0], so this series must be added before
			// any capture.
			graph.Series.Add(new Series("Laser", Color.Red, 1.0f, Symbol.None, DashStyle.Solid));
			objList_Samples.SetObjectList(new List<LaserProfiler.CalibSample>());
			btLive.Checked = true;
		}
		#endregion

		#region Event handlers
		private void btConnect_Click(object sender, EventArgs e)
		{
			try
			{
				_profiler.Connect();
				// Called after Connect because the registry key is built from the profiler's
				// Signature.
				ReadProfilerSetting();
				// The button turns green only if Connect leaves the profiler connected; otherwise
				// it keeps its colors.
				if (_profiler.IsConnected)
				{
					btConnect.ContentBackColor = SolarizedColorPalette.Green;
					btConnect.ForeColor = SolarizedColorPalette.Base03;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		#region Methods
		/// <summary>
		/// Returns null when no calibration pattern is found, so the sample view is then cleared.
		/// </summary>
		private Image GetResultImage(LaserProfiler.CalibSample sample)
		{
			// Detect pattern
			var result = _calibPatternDetector.Detect(sample.CalibImage);

			// Create RGB image with pattern color
			var img = (sample.LaserImage + sample.CalibImage).ToBGR();
			if (!result.IsEmpty)
			{
				result.Draw(img, 10, Color.Lime, Color.Magenta);
			}
			else
				return null;

			// Detect laser points
			var points = _profiler.Detector.Apply(sample.LaserImage);

			// Draw detected laser points
			img.DrawPoly(points, Color.Red, 2, false);

			return img;
		}

		/// <summary>
		/// Returns true only when calib mode is on and the pattern is found. Both graph branches
		/// fill Series[0] from the same detected points, triangulated to the laser plane only once
		/// the profiler is calibrated.
		/// </summary>
		private bool ProcessSample(LaserProfiler.CalibSample sample)
		{
			// Detect pattern
			var result = _calibPatternDetector.Detect(sample.CalibImage);

			// Create RGB image with pattern color
			var cimg = (sample.LaserImage + sample.CalibImage).ToBGR();
			bool found = false;

			if (ckbDetectCalib.Checked)
			{
				if (!result.IsEmpty)
				{
					result.Draw(cimg, 10, Color.Lime, Color.Magenta);
					found = true;
				}
			}
			// Detect laser points
			var points = _profiler.Detector.Apply(sample.LaserImage);

			var lineSeries = graph.Series[0];
			lineSeries.Clear();
			if (_profiler.IsCalibrated)
			{
				var oPoints = _profiler.CamModel.Triangulate(points, _profiler.LaserPlane);
				foreach (var pt in oPoints)
				{
					// The Y sign is flipped for plotting, so a point (10, 5) is drawn at (10, -5).
					var pointF = new PointF(pt.X, -pt.Y);
					lineSeries.Add(pointF);
				}
				// Draw detected laser points
				cimg.DrawPoly(points, Color.Red, 2, false);
			}
			else
			{
				foreach (var pt in points)
					lineSeries.Add((PointF)pt);

				// Draw detected laser points
				cimg.DrawPoly(points, Color.Red, 2, false);
			}

			// Display updates happen only off the UI thread, so a call from the ItemAdded handler
			// does not refresh the live image view or the graph.
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() =>
				{
					imgview.SetImage(cimg);
					graph.Invalidate();
				}));
			}
			return found;
		}

		private async void Capture()
		{
			if (_busy)
				return;

			_busy = true;
			try
			{
				if (ckbDetectCalib.Checked)
				{
					var sample = _profiler.CaptureCalibSample();
					_crrCalibSample = sample;
					ProcessSample(sample);
					// The sample stays reachable through _crrCalibSample.
					sample = null;
				}
				else
				{

					var cimg = new Image();

					var lst = _profiler.Capture(ref cimg);

					// Capture normally runs on the thread pool via Task.Run, so this branch is the
					// usual path.
					if (InvokeRequired)
					{
						// The series is changed on the UI thread, which also paints it.
						BeginInvoke(new Action(() =>
						{
							var lineSeries = graph.Series[0];
							lineSeries.Clear();
							foreach (var pt in lst)
							{
								var pointF = new PointF(pt.X, -pt.Y);
								lineSeries.Add(pointF);
							}
							imgview.SetImage(cimg);
							graph.Invalidate();
						}));
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
			finally
			{
				_busy = false;
				// A collection is forced after each capture, successful or not.
				GC.Collect();
			}
		}
		private void ReadProfilerSetting()
		{
			try
			{
				// Any read or parse failure is swallowed and leaves the current settings in place.
				Json json = Json.FromCBOR(Registry.GetByteArrayValue("LaserProfiler\\" + _profiler.Signature, new byte[0]));
				_profiler.Read(json);
			}
			catch (Exception)
			{
			}
		}

		private void WriteProfilerSetting()
		{
			Registry.SetValue("LaserProfiler\\" + _profiler.Signature, JsonUtils.ToJson(_profiler, BindingFlags.Instance | BindingFlags.Public).CBOR);
		}
		#endregion

		private void btSettings_Click(object sender, EventArgs e)
		{
			try
			{
				FormObjectProperty dlg = new FormObjectProperty(_profiler, "Profiler settings");
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					WriteProfilerSetting();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void btLaserSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// Only the detector is edited, but the whole profiler is saved.
				FormObjectProperty dlg = new FormObjectProperty(_profiler.Detector, "Laser detector settings");
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					WriteProfilerSetting();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void ReadCalibPatternDetectorSettings()
		{
			try
			{
				Json json = Json.FromCBOR(Registry.GetByteArrayValue("LaserProfiler\\CalibPatternDetector", new byte[0]));
				_calibPatternDetector.Read(json);
			}
			catch (Exception)
			{
			}
		}

		private void WriteCalibPatternDetectorSettings()
		{
			Registry.SetValue("LaserProfiler\\CalibPatternDetector", JsonUtils.ToJson(_calibPatternDetector, BindingFlags.Instance | BindingFlags.Public).CBOR);
		}

		private void btPatternDetectorSettings_Click(object sender, EventArgs e)
		{
			try
			{
				FormObjectProperty dlg = new FormObjectProperty(_calibPatternDetector, "Calib pattern detector settings");
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					WriteCalibPatternDetectorSettings();
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}
		private void btStart_Click(object sender, EventArgs e)
		{
			try
			{
				// Calib mode captures every 200 ms, profile mode every 50 ms.
				timer_Capture.Interval = ckbDetectCalib.Checked ? 200 : 50;
				timer_Capture.Start();
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void btStop_Click(object sender, EventArgs e)
		{
			try
			{
				timer_Capture.Stop();
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private async void timer_Capture_Tick(object sender, EventArgs e)
		{
			try
			{
				// The task is not awaited, so exceptions inside Capture never reach this catch;
				// Capture logs its own errors.
				Task.Run(new Action(Capture));
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void btLive_Click(object sender, EventArgs e)
		{
			graph.Visible = false;
			imgview.Visible = true;
			imgview.BringToFront();
		}

		private void btProfile_Click(object sender, EventArgs e)
		{
			imgview.Visible = false;
			graph.Visible = true;
			graph.BringToFront();
		}

		private void objList_Samples_ItemAddedEvent(ObjectListControl sender, object obj)
		{
			try
			{
				var sample = obj as LaserProfiler.CalibSample;
				// A new item is kept only if a valid calib sample has been captured and its
				// pattern is found now, which requires calib mode to be on. Otherwise the item is
				// removed again.
				if (_crrCalibSample != null && _crrCalibSample.Valid && ProcessSample(_crrCalibSample))
				{
					sample.CalibImage = _crrCalibSample.CalibImage;
					sample.LaserImage = _crrCalibSample.LaserImage;
					objList_Samples_ItemSelectedEvent(sender, obj);
				}
				else
				{
					objList_Samples.RemoveItem(obj);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void objList_Samples_ItemSelectedEvent(ObjectListControl sender, object obj)
		{
			try
			{
				if (obj == null)
				{
					Logger.Error("Invalid sample!");
					return;
				}
				var sample = obj as LaserProfiler.CalibSample;
				// Invalid samples clear the preview instead of running detection on them.
				if (!sample.Valid)
				{
					imgview_Sample.SetImage((Image)null);
					return;
				}
				imgview_Sample.SetImage(GetResultImage(sample));
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}
		#endregion

		private void btCalib_Click(object sender, EventArgs e)
		{
			try
			{
				var samples = objList_Samples.GetObjectList<LaserProfiler.CalibSample>();
				// Calibrates with every sample currently in the list, using the shared pattern
				// detector.
				_profiler.Calib(samples, _calibPatternDetector);
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}
	}
}
