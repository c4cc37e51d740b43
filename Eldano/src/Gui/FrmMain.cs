/*
 * Runs a two-field falling-piece game, with the top field drawn rotated 180° and a preview box
 * beside each field. The constructor wires events and does an initial layout, and the first
 * activation initializes the form and shows the welcome dialog. StartGame builds a Game around
 * pieceTimer with InitializeGame as its callback, which stores the fields and builds bitmaps,
 * Graphics and block sizes. Timer ticks and keys, routed through ProcessCmdKey, drive the game,
 * and both field boxes are refreshed after each. TopMost doubles as the full-screen flag, and
 * layout depends on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Reflection;

using Eldano.Fields;
using Eldano.Core;

namespace Eldano.Gui
{
	public partial class FrmMain : Form
	{
		/// <summary>
		/// Pixel gap between the two field boxes inside pnlMain, also added to heights during
		/// layout.
		/// </summary>
		private const int drawingBoxSeparation = 5;
		/// <summary>
		/// Outer padding; PositionControls counts it three times in the total width.
		/// </summary>
		private const int margin = 5;

		private Settings currentSettings;
		private PlayingField topField;
		private PlayingField bottomField;
		private ConfigurationFile configuration;
		private Game game;
		/// <summary>
		/// Built over the box bitmaps by ConstructGraphics and disposed when it runs again; the
		/// field contexts go to the PlayingFields, the preview ones to templates.
		/// </summary>
		private Graphics boxBottomGraphics;
		private Graphics boxTopGraphics;
		private Graphics boxBottomPreviewGraphics;
		private Graphics boxTopPreviewGraphics;
		/// <summary>
		/// The last templates from PreviewNextPiece, kept so PropagateBlockSizes can repaint them
		/// at new sizes; null before the first preview.
		/// </summary>
		private PieceTemplate bottomPreviewTemplate;
		private PieceTemplate topPreviewTemplate;
		/// <summary>
		/// Client size from the last PositionControls, restored when leaving full screen.
		/// </summary>
		private Size WindowedSize;

		public FrmMain()
		{
			this.InitializeComponent();

			this.Resize += new EventHandler(this.frmMain_Resize);
			this.Activated += new EventHandler(this.frmMain_Activated);
			this.pieceTimer.Tick += new EventHandler(this.pieceTimer_Tick);
			this.FormClosing += new FormClosingEventHandler(this.FrmMain_FormClosing);

			// Uses the designer sizes, since no configuration is known yet.
			this.PositionControls(boxBottomPreview.Size, pnlMain.Size, false);
		}

		private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// With no game there is nothing to pause, so closing proceeds unasked, as it also does
			// for Application.Exit.
			if (game == null || e.CloseReason == CloseReason.ApplicationExitCall)
				return;

			// Pieces stop falling while the question is open; the game resumes whether or not the
			// close is cancelled.
			game.Paused = true;
			if (MessageBox.Show("Are you sure you want to exit Eldano?",
				this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				e.Cancel = true;
			game.Paused = false;
		}

		private void frmMain_Activated(object sender, EventArgs e)
		{
			this.InitializeFormForGame(true);
			// Delegates compare by target and method, so this unsubscribes the handler and the
			// code above runs only on the first activation.
			this.Activated -= new EventHandler(this.frmMain_Activated);

			Program.frmWelcome.StartPosition = FormStartPosition.CenterParent;
			Program.frmWelcome.ShowDialog(this);
		}


		private void frmMain_Resize(object sender, EventArgs e)
		{
			// Each box gets half the panel after the gap, e.g. a 405 px panel gives (405 - 5) / 2
			// = 200 px per box.
			boxTop.Height = (pnlMain.Height - drawingBoxSeparation) / 2;
			boxBottom.Height = (pnlMain.Height - drawingBoxSeparation) / 2;
			Refresh();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// A gradient brush can't be built on a zero-sized rectangle, as happens when the
			// window is minimized.
			if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
				return;

			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			LinearGradientBrush b = new LinearGradientBrush(r, Color.FromArgb(117, 150, 210), Color.White, 0f);
			g.FillRectangle(b, r);
			b.Dispose();
		}

		private void PauseGame()
		{
			game.Paused = true;
			Program.frmPause.Pause(this);
		}

		internal void ResumeGame()
		{
			game.Paused = false;
		}
		

		/// <summary>
		/// Runs on first activation with music and from InitializeGame without it. The layout and
		/// graphics steps need a game's fields and configuration, hence the guard. Their order
		/// matters: layout sizes the boxes, ConstructGraphics makes the contexts the fields draw
		/// into, PropagateBlockSizes paints with them, then the images are shown.
		/// </summary>
		internal void InitializeFormForGame(bool playMusic)
		{
			currentSettings = Settings.CurrentSettings;
			FullScreen(currentSettings.Fullscreen);

			// MusicPlayer is built on WPF. Where WPF is missing, as under Mono, its type does not
			// load, and the game goes on without music.
			if (playMusic)
				try { InitializeMusic(); }
				catch (TypeLoadException) { mnuMusic.Enabled = false; }

			if (!gameConstructed)
				return;

			LayoutForm(configuration, currentSettings.BlockSize, false);
			ConstructGraphics();
			PropagateBlockSizes();
			PublishImages();
		}

		private void InitializeMusic()
		{
			// The old player is stopped before being replaced so two never play at once.
			if (Program.musicPlayer != null)
				Program.musicPlayer.Stop();
			if (currentSettings.PlayMusic)
			{
				Program.musicPlayer = new MusicPlayer(currentSettings.PlayList);
				PlayMusic(true);
			}
			mnuMusic.Enabled = currentSettings.PlayMusic;
		}


		/// <summary>
		/// With testOnly it only reports whether the layout would fit the screen's working area;
		/// otherwise it applies it.
		/// </summary>
		internal bool LayoutForm(ConfigurationFile config, int blockSize, bool testOnly)
		{
			int addMargin = 2*boxBottom.GetMargin();
			int maximumPieceWidth, maximumPieceHeight;
			Size previewImageSize, panelSize;

			// E.g. a 10x20 field, 20 px blocks and box margin 1 give 202x402; the next line stacks
			// two boxes plus the gap: 402 + 402 + 5 = 809.
			panelSize = new Size(addMargin + config.PlayingFieldWidth * blockSize, addMargin + config.PlayingFieldHeight * blockSize);
			panelSize.Height += panelSize.Height + drawingBoxSeparation;

			config.GetMaximumPieceDimensions(out maximumPieceWidth, out maximumPieceHeight);
			// Previews fit the largest piece, e.g. 4x4 blocks at 20 px give 82x82.
			previewImageSize = new Size(addMargin + maximumPieceWidth * blockSize, addMargin + maximumPieceHeight * blockSize);

			return PositionControls(previewImageSize, panelSize, testOnly);
		}

		private bool PositionControls(Size sizePreview, Size sizePanel, bool testOnly)
		{
			Rectangle screenBounds = Screen.FromControl(this).WorkingArea;
			// Width is panel, preview and three margins; height adds the panel's and container's
			// top offsets and the gap.
			Size total = new Size(sizePanel.Width + sizePreview.Width + 3 * margin, pnlMain.Top + pnlContainer.Top + sizePanel.Height + drawingBoxSeparation);

			if (testOnly && (total.Width > screenBounds.Width || total.Height > screenBounds.Height))
				return false;
			else if (testOnly)
				return true;

			pnlMain.Size = sizePanel;
			boxTopPreview.Size = sizePreview;
			boxBottomPreview.Size = sizePreview;
			// Previews sit in a column right of the panel, with the bottom one aligned to the
			// panel's lower edge.
			boxTopPreview.Left = pnlMain.Width + drawingBoxSeparation;
			boxBottomPreview.Top = sizePanel.Height - boxBottomPreview.Height;
			boxBottomPreview.Left = boxTopPreview.Left;
			WindowedSize = total;

			// Windowed, the form shrinks to fit. In full screen the form keeps the screen size, so
			// the box heights are re-split directly and the container is centred horizontally.
			if (!TopMost)
			{
				ClientSize = total;
				pnlContainer.Left = margin;
			}
			else
			{
				frmMain_Resize(null, null);
				pnlContainer.Left = Width/2 - pnlContainer.Width/2;
			}
			return true;
		}

		private void ConstructGraphics()
		{
			int gameHeight = configuration.PlayingFieldHeight;
			int gameWidth = configuration.PlayingFieldWidth;
			int maxPieceWidth;
			int maxPieceHeight;
			int blockSize = currentSettings.BlockSize;
			Matrix m = new Matrix();

			configuration.GetMaximumPieceDimensions(out maxPieceWidth, out maxPieceHeight);
			// What the previous layout or game drew with is released once the new images are shown.
			IDisposable[] previous = { boxBottomGraphics, boxTopGraphics, boxBottomPreviewGraphics, boxTopPreviewGraphics,
				boxBottom.Image, boxTop.Image, boxBottomPreview.Image, boxTopPreview.Image };

			// Bitmaps cover only the blocks; the box margins in the layout are outside them.
			boxBottom.Image = new Bitmap(gameWidth * blockSize, gameHeight * blockSize);
			boxTop.Image = new Bitmap(gameWidth * blockSize, gameHeight * blockSize);
			boxBottomPreview.Image = new Bitmap(maxPieceWidth * blockSize, maxPieceHeight * blockSize);
			boxTopPreview.Image = new Bitmap(maxPieceWidth * blockSize, maxPieceHeight * blockSize);

			Graphics g = boxBottomGraphics = Graphics.FromImage(boxBottom.Image);
			bottomField.GraphicsContext = g;

			// Scaling by -1 then translating rotates drawing 180°: in a 200 px wide image x = 0
			// lands on 199 and x = 199 on 0. The top field thus uses the same drawing code upside
			// down.
			m.Scale(-1, -1);
			m.Translate(gameWidth * blockSize - 1, gameHeight * blockSize - 1, MatrixOrder.Append);
			g = boxTopGraphics = Graphics.FromImage(boxTop.Image);
			g.Transform = m;
			topField.GraphicsContext = g;


			// The bottom preview is untransformed; the same matrix is reset and rebuilt for the
			// top preview.
			boxBottomPreviewGraphics = Graphics.FromImage(boxBottomPreview.Image);
			m.Reset();
			m.Scale(-1, -1);
			m.Translate(maxPieceWidth * blockSize - 1, maxPieceHeight * blockSize - 1, MatrixOrder.Append);
			boxTopPreviewGraphics = Graphics.FromImage(boxTopPreview.Image);
			boxTopPreviewGraphics.Transform = m;
			m.Dispose();

			// The old contexts and bitmaps are disposed only after the new images are published,
			// so no box shows a disposed bitmap.
			PublishImages();
			foreach (IDisposable old in previous)
				if (old != null)
					old.Dispose();
		}

		private void PropagateBlockSizes()
		{
			int blockSize = currentSettings.BlockSize;
			int shadingSize = currentSettings.ShadingSize;

			bottomField.BlockSize = blockSize;
			topField.BlockSize = blockSize;

			bottomField.ShadingSize = shadingSize;
			topField.ShadingSize = shadingSize;

			// Templates stay null until the first preview arrives.
			if (bottomPreviewTemplate != null)
				bottomPreviewTemplate.SetPaintingSizes(blockSize, shadingSize);
			if (topPreviewTemplate != null)
				topPreviewTemplate.SetPaintingSizes(blockSize, shadingSize);

			bottomField.Paint();
			topField.Paint();
			if (bottomPreviewTemplate != null)
				bottomPreviewTemplate.Paint(boxBottomPreviewGraphics);
			if (topPreviewTemplate != null)
				topPreviewTemplate.Paint(boxTopPreviewGraphics);
		}

		/// <summary>
		/// Runs after ConstructGraphics and again at the end of InitializeFormForGame, so the
		/// images painted by PropagateBlockSizes are shown.
		/// </summary>
		private void PublishImages()
		{
			boxTop.ScrollBars = false;
			boxTop.Publish();
			boxBottom.ScrollBars = false;
			boxBottom.Publish();
			boxTopPreview.ScrollBars = false;
			boxTopPreview.Publish();
			boxBottomPreview.ScrollBars = false;
			boxBottomPreview.Publish();
		}

		internal void StartGame(ConfigurationFile configurationFile, int level, double speedUpRate)
		{
			currentSettings = Settings.CurrentSettings;
			configuration = configurationFile;
			// The fields and graphics are set up in InitializeGame when Game invokes this
			// callback.
			game = new Game(configuration, pieceTimer, level, speedUpRate, new EventHandler(this.InitializeGame));
			game.Paused = false;

			// The "Score:" prefix is kept only if the label is wide enough: for score 150,
			// floor(log10(151)) = 2, so the width must exceed 82 + 24 = 106 px.
			if (this.lblInfo.Width > 82 + 12 * Math.Floor(Math.Log10(1 + game.Score)))
				lblInfo.Text = "Score: " + game.Score + " points";
			else
				lblInfo.Text = game.Score + " points";
		}

		private void pieceTimer_Tick (object sender, EventArgs e)
		{
			// Only the field boxes are refreshed here; previews refresh in game_PreviewNextPiece.
			game.TimerTick();
			boxBottom.RefreshImage();
			boxTop.RefreshImage();

			if (this.lblInfo.Width > 82 + 12 * Math.Floor(Math.Log10(1 + game.Score)))
				lblInfo.Text = "Score: " + game.Score + " points";
			else
				lblInfo.Text = game.Score + " points";
		}

		private void FrmMain_KeyDown(object sender, KeyEventArgs e)
		{
			// The top field is drawn rotated, so screen left is its right and the arrows are
			// swapped. Up is sent as Down only for the bottom field, and Down only for the top;
			// other combinations just refresh.
			FieldTypes active = game.ActiveField;

			if (e.KeyCode == Keys.Left)
			{
				if (active == FieldTypes.BottomField)
					game.ProcessKey(Keys.Left);
				else
					game.ProcessKey(Keys.Right);
			}
			else if (e.KeyCode == Keys.Right)
			{
				if (active == FieldTypes.BottomField)
					game.ProcessKey(Keys.Right);
				else
					game.ProcessKey(Keys.Left);
			}
			else if (e.KeyCode == Keys.Up && active == FieldTypes.BottomField)
			{
				game.ProcessKey(Keys.Down);
			}
			else if (e.KeyCode == Keys.Down && active == FieldTypes.TopField)
			{
				game.ProcessKey(Keys.Down);
			}
			else if ((e.KeyCode & Keys.ShiftKey) > 0)
			{
				game.ProcessKey(Keys.ShiftKey);
			}
			
			boxBottom.RefreshImage();
			boxTop.RefreshImage();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Arrow keys are caught here before control or menu navigation takes them; WParam
			// holds the key code. Shift and R both send the ShiftKey action, and true marks the
			// key handled.
			if (msg.WParam == (IntPtr)Keys.ShiftKey || msg.WParam == (IntPtr)Keys.R)
				FrmMain_KeyDown(null, new KeyEventArgs(Keys.ShiftKey));
			else if (msg.WParam == (IntPtr)Keys.Escape)
				PauseGame();
			else if (msg.WParam == (IntPtr)Keys.Left)
				FrmMain_KeyDown(null, new KeyEventArgs(Keys.Left));
			else if (msg.WParam == (IntPtr)Keys.Up)
				FrmMain_KeyDown(null, new KeyEventArgs(Keys.Up));
			else if (msg.WParam == (IntPtr)Keys.Right)
				FrmMain_KeyDown(null, new KeyEventArgs(Keys.Right));
			else if (msg.WParam == (IntPtr)Keys.Down)
				FrmMain_KeyDown(null, new KeyEventArgs(Keys.Down));
			else
				return false;
			return true;
		}

		private void InitializeGame(object sender, EventArgs args)
		{
			// Stores the fields and marks the game constructed before InitializeFormForGame, whose
			// guard would skip the graphics otherwise; music is not restarted.
			Game g = (Game)sender;
			topField = g.TopField;
			bottomField = g.BottomField;

			gameConstructed = true;
			InitializeFormForGame(false);

			g.PreviewNextPiece += new Game.PreviewNextPieceHandler(game_PreviewNextPiece);
			g.GameOver += new Game.GameOverHandler(game_GameOver);
		}

		private void game_GameOver(int score)
		{
			// Only a score above the last entry of the list goes to AddNewScore; otherwise the
			// list is just shown.
			int count = currentSettings.HighScoreList.Count;
			MessageBox.Show("GAME OVER!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			// Check whether it is a highscore
			if (count > 0)
				if (currentSettings.HighScoreList[count - 1].FinalScore < score)
					Program.frmHighScores.AddNewScore(score, this);
				else	 // else just show the list
					Program.frmHighScores.ShowScoreList(this, -1);

			// Show Welcome window
			gameConstructed = false;
			
			Program.frmWelcome.ShowDialog(this);
		}

		private void game_PreviewNextPiece(PieceTemplate template, FieldTypes fieldType)
		{
			if (fieldType == FieldTypes.BottomField)
				bottomPreviewTemplate = template;
			else
				topPreviewTemplate = template;
			
			Graphics g = (fieldType == FieldTypes.BottomField) ? boxBottomPreviewGraphics : boxTopPreviewGraphics;
			Region clipRegion = new Region();
			// Filling an infinite region clears the whole preview whatever transform the context
			// has.
			clipRegion.MakeInfinite();
			g.FillRegion(Brushes.White, clipRegion);
			clipRegion.Dispose();

			// Sizes are set on each call because each preview may bring a new template.
			template.SetPaintingSizes(currentSettings.BlockSize, currentSettings.ShadingSize);
			template.Paint(g);

			if (fieldType == FieldTypes.BottomField)
				boxBottomPreview.RefreshImage();
			else
				boxTopPreview.RefreshImage();
		}

		private void mnuPause_Click(object sender, EventArgs e)
		{
			PauseGame();
		}

		private void mnuWelcome_Click(object sender, EventArgs e)
		{
			game.Paused = true;
			if (MessageBox.Show("Are you sure you want to end this game?",
				this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				Program.frmWelcome.ShowDialog(this);
			else
				game.Paused = false;
		}

		private void mnuMusic_Click(object sender, EventArgs e)
		{
			// Without a player PlayMusic changes nothing, so the check mark stays as it was.
			PlayMusic(!mnuMusic.Checked);
		}

		private void PlayMusic(bool play)
		{
			if (Program.musicPlayer != null)
			{
				if (play)
				{
					Program.musicPlayer.Play();
					mnuMusic.Text = "Music playing";
				}
				else
				{
					Program.musicPlayer.Pause();
					mnuMusic.Text = "Music paused";
				}
				mnuMusic.Checked = play;
			}
		}

		private void mnuFullScreen_Click(object sender, EventArgs e)
		{
			// TopMost serves as the full-screen flag.
			FullScreen(!this.TopMost);
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void mnuAbout_Click(object sender, EventArgs e)
		{
			game.Paused = true;
			string names = "\tAlpha, A\n\tBravo, B\n\tCharlie, C\n\tDelta, D\n\tEcho, E\n\tFoxtrot, F";

			Assembly asm = Assembly.GetExecutingAssembly();
			AssemblyName asmName = new AssemblyName(asm.FullName);
			// Only major, minor and build are shown.
			Version version = asmName.Version;

			MessageBox.Show("Eldano, © Example Team 2008 / Example Institute. This program may not be distributed or modified without permission of Example Team / Example Institute.\n" +
				"Version " + version.Major + "." + version.Minor + "." + version.Build + ".\n\n" + 
				"Authors (Example Team):\n" + names, 
				"Eldano", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			game.Paused = false;
		}


		private void FullScreen(bool fullScreen)
		{
			// Don't do if there is no need for switching
			if (fullScreen == this.TopMost)
				return;

			if (!fullScreen)	// go back to windowed
			{
				this.FormBorderStyle = FormBorderStyle.FixedSingle;
				this.Left = WindowedLeft;
				this.Top = WindowedTop;
				ClientSize = WindowedSize;
			}
			else
			{
				// Save window settings before we switch
				WindowedLeft = this.Left;
				WindowedTop = this.Top;

				// Full screen stuff
				this.Left = 0;
				this.Top = 0;
				this.FormBorderStyle = FormBorderStyle.None;
				// Full screen covers the screen's whole bounds, not just its working area.
				this.Width = Screen.FromControl(this).Bounds.Width;
				this.Height = Screen.FromControl(this).Bounds.Height;
			}
			this.TopMost = fullScreen;
			// Relays the current sizes, since PositionControls reads TopMost, which was just set.
			PositionControls(boxBottomPreview.Size, pnlMain.Size, false);
		}
	}
}
