/*
 * Runs a falling-block game on two playing fields that take turns, so each new piece goes into the
 * other field from the one before. Each call to TimerTick moves the active piece down. Once the
 * piece lands, later calls let loose pieces fall one row at a time, then clear and score full
 * rows, then spawn the next piece or end the game. Each field has its own random generator and its
 * own queued next template, both picked through activeField, so that field must be set before
 * drawing or inserting. The supplied timer's Interval sets the pace, and it shrinks as playing
 * time raises the speed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Eldano.Fields;
using System.Security.Cryptography;
using System.Drawing;

namespace Eldano.Core
{
    public class Game
    {
        public delegate void GameOverHandler(int score);
        public delegate void PreviewNextPieceHandler(PieceTemplate template, FieldTypes fieldType);

        /// <summary>
        /// Ticks per minute for each level; for example level 2 gives 60 ticks per minute, which is
        /// a 1000 ms interval.
        /// </summary>
        private const int defaultSpeed = 30; // The game speed by default.

        public event GameOverHandler GameOver;
        public event PreviewNextPieceHandler PreviewNextPiece;

        /// <summary>
        /// Indexed by (int)FieldTypes, as are rng and nextTemplates, so the enum values used must
        /// be 0 and 1.
        /// </summary>
        private PlayingField[] fields = new PlayingField[2];
        private Timer timer;
        /// <summary>
        /// Null from a landing until the next spawn; while it is null, ProcessKey ignores input and
        /// TimerTick runs its settling steps.
        /// </summary>
        private Piece activePiece = null;
        private int bottomOffset;
        private int level;
        private double speedupRate;
        /// <summary>
        /// Milliseconds of play, summed from timer intervals in Speed; both speed and score use it.
        /// </summary>
        private ulong playingTime = 0;
        private FieldTypes activeField = FieldTypes.TopField;
        private RNGCryptoServiceProvider[] rng = new RNGCryptoServiceProvider[2];
        private ConfigurationFile config;
        private PieceTemplate[] nextTemplates = new PieceTemplate[2];
        /// <summary>
        /// Palette for random piece colors and for row scoring; CalculatePartialScore counts
        /// distinct colors against it, so its length changes scores.
        /// </summary>
        private Color[] colors = new Color[] { Color.Red, Color.Blue, Color.Yellow };
        private int score = 0;
        /// <summary>
        /// Ticks per minute; the timer interval is 60000 divided by this value.
        /// </summary>
        private double gameSpeed;

        /// <summary>
        /// Creates a new instance of the <c>Game</c> type.
        /// </summary>
        /// <param name="configurationFile">The configuration file that defines the game parameters.</param>
        /// <param name="timer">A timer resource provided by the Windows Forms programming platform.</param>
        public Game(ConfigurationFile configurationFile, Timer timer, int level, double speedupRate, 
            EventHandler onGameLoading)
        {
            int topOffset;
            Settings settings = Settings.CurrentSettings;
            this.config = configurationFile;
            this.timer = timer;

            configurationFile.GetMaximumPieceDimensions(out topOffset, out bottomOffset);
            this.speedupRate = speedupRate;
            this.level = level;
            // Both fields get bottomOffset rows beyond PlayingFieldHeight; new pieces start in
            // those rows, which RemoveFullRows never scans.
            this.TopField = new PlayingField(settings.BlockSize, settings.ShadingSize,
                configurationFile.PlayingFieldWidth, configurationFile.PlayingFieldHeight + bottomOffset);
            this.BottomField = new PlayingField(settings.BlockSize, settings.ShadingSize,
                configurationFile.PlayingFieldWidth, configurationFile.PlayingFieldHeight + bottomOffset);
            this.rng[0] = new RNGCryptoServiceProvider();
            this.rng[1] = new RNGCryptoServiceProvider();
            this.activeField = FieldTypes.TopField;

            // Level 1 gives 30 ticks per minute, so the first interval is 60000 / 30 = 2000 ms.
            this.gameSpeed = this.level * Game.defaultSpeed;
            timer.Interval = (int)(60000 / gameSpeed);

            // Called before any template is drawn, so PreviewNextPiece handlers attached during
            // this call receive the first previews.
            onGameLoading(this, null);
            // All draws use the top field's generator, since activeField is still TopField. The
            // top template is consumed right away by InsertRandomPiece, and its slot refilled.
            GetNextPieceTemplate(FieldTypes.BottomField);
            GetNextPieceTemplate(FieldTypes.TopField);
            InsertRandomPiece();
            GetNextPieceTemplate(FieldTypes.TopField);
            // The first piece takes one step at once, as TimerTick does for a piece it has just
            // spawned.
            activePiece.Move(Direction.Downward);
        }

        public PlayingField TopField
        {
            get { return this.fields[(int)FieldTypes.TopField]; }
            private set { this.fields[(int)FieldTypes.TopField] = value; }
        }

        public PlayingField BottomField
        {
            get { return this.fields[(int)FieldTypes.BottomField]; }
            private set { this.fields[(int)FieldTypes.BottomField] = value; }

        }
        /// <summary>
        /// Pausing disables the supplied timer so it stops ticking; TimerTick sets this on game
        /// over.
        /// </summary>
        public bool Paused
        {
            get { return !timer.Enabled; }
            set { timer.Enabled = !value; }
        }

        public FieldTypes ActiveField
        {
            get { return this.activeField; }
        }

        public int Score
        {
            get { return this.score; }
        }

        /// <summary>
        /// A tick that drops loose pieces or clears rows does nothing else, so each of those shows
        /// as a separate step before a new piece appears.
        /// </summary>
        public void TimerTick()
        {
            if (this.activePiece == null)
            {
                if (DropAllFloatingPieces())
                {
                    Speed();
                    return;
                }
                if (RemoveFullRows() > 0)
                {
                    Speed();
                    return;
                }
                // Checks row PlayingFieldHeight of the field whose piece just landed; a spawn
                // happens only if that row is empty, and otherwise the game ends.
                if (fields[(int)activeField].IsRowEmpty(this.config.PlayingFieldHeight))
                {
                    // Fields alternate with each piece; the new piece uses the template queued for
                    // the field it enters, and only that field's slot is drawn again.
                    this.activeField = (activeField == FieldTypes.BottomField ? FieldTypes.TopField : FieldTypes.BottomField);
                    InsertRandomPiece();
                    GetNextPieceTemplate(this.activeField);
                }
                else
                {
                    // The timer is stopped before GameOver is raised; activePiece stays null, so
                    // the rest of this call only updates the speed.
                    this.Paused = true;
                    if (this.GameOver != null) this.GameOver(this.score);
                }
            }
            // A piece that cannot move down loses control, and the settling steps run at once in a
            // nested call, so landing costs no extra tick.
            if (!(this.activePiece == null || this.activePiece.Move(Direction.Downward)))
            {
                this.activePiece = null;
                TimerTick();
            }
            else Speed();
        }

        /// <summary>
        /// Left and Right shift the piece, Down moves it one row, Shift rotates it, and Up does
        /// nothing; results of failed moves are ignored.
        /// </summary>
        public void ProcessKey(Keys key)
        {
            if (this.activePiece == null) return;
            switch (key)
            {
                case Keys.Left:
                    activePiece.Move(Direction.Left);
                    break;
                case Keys.Right:
                    activePiece.Move(Direction.Right);
                    break;
                case Keys.Down:
                    activePiece.Move(Direction.Downward);
                    break;
                case Keys.ShiftKey:
                    activePiece.Rotate();
                    break;
                case Keys.Up:
                    break;
            }
        }

        /// <summary>
        /// Adds the interval that just elapsed, then recomputes; for example level 1, speedupRate
        /// 6, after 60000 ms: 30 + 6 = 36 ticks per minute, so the interval becomes 1666 ms.
        /// </summary>
        private void Speed()
        {
            this.playingTime += (ulong)this.timer.Interval;
            this.gameSpeed = this.level * Game.defaultSpeed + 
                            (this.speedupRate * this.playingTime) / 60000;
            this.timer.Interval = (int)(60000 / this.gameSpeed);
        }

        /// <summary>
        /// Draws a template index in 0..PieceTemplatesCount-1 and a palette color with the active
        /// field's generator, then stores the result in the slot for fieldType.
        /// </summary>
        private void GetNextPieceTemplate(FieldTypes fieldType)
        {
            int nextTemplateIndex = GetRandom(this.config.PieceTemplatesCount - 1);
            int randomColorIndex = GetRandom(colors.Length - 1);
            // The color is set on the clone rather than on the object the configuration returns.
            this.nextTemplates[(int)fieldType] = config.GetPieceTemplate(nextTemplateIndex).Clone();
            Color color = colors[randomColorIndex];
            this.nextTemplates[(int)fieldType].Color = color;
            if (this.PreviewNextPiece != null) this.PreviewNextPiece(this.nextTemplates[(int)fieldType], fieldType);
        }

        /// <summary>
        /// Centers the template horizontally. For field width 10 and template width 3: 5 - 1.5 =
        /// 3.5, truncated to 3. Blocks are then offset by that many columns and by
        /// PlayingFieldHeight rows.
        /// </summary>
        private void InsertRandomPiece()
        {
            PieceTemplate pt = this.nextTemplates[(int)this.activeField];
            Piece p;
            List<BlockTemplate> btl = pt.Blocks;
            int modLeft, modTop;
            int pfWidth = config.PlayingFieldWidth;
            int pfHeight = config.PlayingFieldHeight;

            p = new Piece(fields[(int)activeField], pt.Color);
            modLeft = (int)(pfWidth / 2.0 - pt.Width / 2.0);
            modTop = pfHeight;
            if (modLeft < 0) modLeft = 0;
            if (modLeft + pt.Width > pfWidth) modLeft = pfWidth - pt.Width - 1;
            for (int i = 0; i < pt.Blocks.Count; i++) p.AddBlock(btl[i].Left + modLeft, btl[i].Top + modTop);
            this.activePiece = p;
        }

        private void MaximalDropAllPieces()
        {
            bool moved = true;
            LinkedList<Piece> pieces = this.fields[(int)this.activeField].Pieces;
            while (moved)
            {
                while (moved)
                {
                    moved = false;
                    foreach (Piece p in pieces) moved = moved || p.MoveMaximal(Direction.Downward);
                }
                if (RemoveFullRows() > 0) moved = true;
            }
        }

        /// <summary>
        /// Moves each piece of the active field at most one row down and returns whether any moved.
        /// For example, if piece B rests on piece A and A moves in the first pass, B moves in the
        /// second pass.
        /// </summary>
        private bool DropAllFloatingPieces()
        {
            bool dropped, movedInPass = true, movedOne = false;
            int i;
            List<Piece> movable = new List<Piece>();
            foreach (Piece p in this.fields[(int)this.activeField].Pieces) movable.Add(p);
            while (movedInPass)
            {
                i = 0;
                movedInPass = false;
                while (i < movable.Count)
                {
                    dropped = movable[i].Move(Direction.Downward);
                    if (dropped)
                    {
                        // Removing a piece once it moves keeps it to one row per call; later
                        // passes exist for pieces blocked only by one that just moved.
                        movable.Remove(movable[i]);
                        movedOne = true; movedInPass = true;
                    }
                    else i++;
                }
            }
            return movedOne;
        }

        /// <summary>
        /// Scans rows 0..PlayingFieldHeight-1 only; scoring runs before RemoveRows because it reads
        /// the colors of pieces in those rows.
        /// </summary>
        private int RemoveFullRows()
        {
            PlayingField pfield = this.fields[(int)this.activeField];
            List<int> rows = new List<int>();
            for (int i = 0; i < this.config.PlayingFieldHeight; i++)
                if (pfield.IsRowFull(i)) rows.Add(i);
            int[] rs = new int[rows.Count];
            for (int i = 0; i < rows.Count; i++) rs[i] = rows[i];
            if (rows.Count > 0) CalculateScore(rs);
            pfield.RemoveRows(rs);
            return rows.Count;
        }

        private void CalculateScore(int[] rows)
        {
            double score = 0;
            for (int i = 0; i < rows.Length; i++) score += CalculatePartialScore(rows[i]);
            // Example: one full row in a single color scores 4, and 4 - 1 = 3; with level 1 and
            // speedupRate 0 this adds 10 * 1 * 3 = 30.
            this.score += (int)(10 * (this.level + 0.01 * this.playingTime / 1000 * this.speedupRate) * (-1 + score));
        }

        /// <summary>
        /// Returns 5 minus the number of distinct palette colors in the row, so one color gives 4
        /// and three colors give 2.
        /// </summary>
        private double CalculatePartialScore(int row)
        {
            PlayingField pfield = this.fields[(int)this.activeField];
            Color color;
            bool[] colorOccurrence = new bool[this.colors.Length];
            int colorIndexOccurred = 0;
            for (int i = 0; i < colors.Length; i++) colorOccurrence[i] = false;
            for (int i = 0; i < this.config.PlayingFieldWidth; i++)
            {
                color = pfield.GetPiece(i, row).Color;
                colorIndexOccurred = this.colors.Length;
                for (int j = 0; j < this.colors.Length; j++)
                    if (this.colors[j] == color) { colorIndexOccurred = j; break; }
                colorOccurrence[colorIndexOccurred] = true;
                if (colorIndexOccurred == this.colors.Length) throw new Exception("Illegal color.");
            }
            int colorCount = 0;
            for (int i = 0; i < colorOccurrence.Length; i++)
                if (colorOccurrence[i]) colorCount++;
            return 5 - colorCount;
        }

        /// <summary>
        /// Returns a random number from the specified range.
        /// </summary>
        /// <param name="maximum">The maximum possibe value.</param>
        /// <returns>A random number in the range {0, ..., maximum}</returns>
        public int GetRandom(int maximum)
        {
            byte[] rs = new byte[4];
            rng[(int)this.activeField].GetBytes(rs);
            Int32 i = rs[0]; // Manual randomness calculation
            i += rs[1] << 8;
            i += rs[2] << 16;
            i += rs[3] << 24;
            // Converting to double before Abs avoids overflow on Int32.MinValue; r then lies from
            // 0 to about maximum + 1.
            double r = (Math.Abs((double)i) / Int32.MaxValue) * (maximum + 1); // Scale down
            int rounded = (int)Math.Round(r); // Round to nearest
            // Rounding can reach maximum + 1, and that case becomes 0; for maximum 2, any r above
            // 2.5 rounds to 3 and returns 0.
            if (rounded > maximum) return 0;
            else return rounded;
        }
    }
}
