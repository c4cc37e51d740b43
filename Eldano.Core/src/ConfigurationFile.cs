/*
 * Builds a playing-field configuration from a text file. The first two lines give the field width
 * and height, and the remaining lines describe piece templates as runs of non-empty lines
 * separated by blank lines. LoadConfigurationFile opens the file and lets ProcessConfigurationFile
 * and ProcessLine fill the width, height and piece list. It closes the reader even on failure,
 * then runs CheckValidity, which gathers every problem into one FormatException message. Callers
 * only get an instance back after both parsing and validation succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Eldano.Core
{
    public class ConfigurationFile
    {
        const int maximumFieldWidth = 100;
        const int maximumFieldHeight = 100;
        #region reading file
        private int width;
        private int height;
	    private List<PieceTemplate> pieces = new List<PieceTemplate>();
        /// <summary>
        /// Points at the Blocks list of the piece now being read. ProcessConfigurationFile sets it
        /// when a piece starts and ProcessLine appends to it, so ProcessLine can only run after a
        /// piece exists.
        /// </summary>
        private List<BlockTemplate> blocks;

        /// <summary>
        /// Private, so instances come only through LoadConfigurationFile, which validates them.
        /// </summary>
        private ConfigurationFile() { }

        public int PlayingFieldWidth
        {
            get
            {
                return width;
            }
        }

        public int PlayingFieldHeight
        {
            get
            {
                return height;
            }
        }

        public int PieceTemplatesCount
        {
            get
            {
                return pieces.Count;
            }
        }

        public static ConfigurationFile LoadConfigurationFile(string path)
        {
            ConfigurationFile result = new ConfigurationFile();
            // An exception from opening or parsing is held until the finally block has closed the
            // reader, then rethrown, so a failed parse does not leave the stream open.
            StreamReader streamReader = null;
            Exception caught = null;
            bool isCaught = false;
            try
            {
                streamReader = new StreamReader(path);
                result.ProcessConfigurationFile(streamReader);
            }
            catch (Exception e)
            {
                caught = e;
                isCaught = true;
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
            }
            if (isCaught)
                throw caught;

            string message;
            if (!result.CheckValidity(out message))
                throw new FormatException(message);

            return result;
        }

        /// <summary>
        /// Width and height are maximised separately, so they may come from different pieces:
        /// templates 4 wide by 1 high and 2 by 2 give 4 by 2. With no pieces both are 0.
        /// </summary>
        public void GetMaximumPieceDimensions(out int width, out int height)
        {
            if (pieces.Count == 0)
                width = height = 0;
            else
            {
                width = pieces[0].Width;
                height = pieces[0].Height;
                for (int i = 0; i < pieces.Count; i++)
                {
                    if (pieces[i].Width > width)
                        width = pieces[i].Width;
                    if (pieces[i].Height > height)
                        height = pieces[i].Height;
                }
            }
        }

        public PieceTemplate GetPieceTemplate(int index)
        {
            return pieces[index];
        }

        /// <summary>
        /// Checks every rule rather than stopping at the first, adding one line per problem, and
        /// succeeds only when nothing was added. The field must also be at least as wide and tall
        /// as the largest piece in each direction.
        /// </summary>
        private bool CheckValidity(out string message)
        {
            message = "";
            int w, h;
            if (width <= 0 || width > maximumFieldWidth)
            {
                message = "Incorrect field width: ";
                if (width <= 0)
                    message +=
                    "The width should be positive.\n";
                else
                    message +=
                    "The width should be at most " + maximumFieldWidth +
                    ".\n";
            }
            if (height <= 0 || height > maximumFieldHeight)
            {
                message += "Incorrect field height: ";
                if (height <= 0)
                    message +=
                    "The height should be positive.\n";
                else
                    message +=
                    "The height should be at most " + maximumFieldHeight +
                    ".\n";
            }
            if (pieces.Count == 0)
                message +=
                "At least one piece template should be present.\n";
            for (int i = 0; i < pieces.Count; i++)
                if (!pieces[i].ValidatePiece())
                    message +=
                    string.Format(
                    "Piece template {0} is either too big or inconsistent.\n",
                    i + 1);

            GetMaximumPieceDimensions(out w, out h);

            if (width < w || height < h)
                message +=
                "The playingfield is smaller than the largest piece.\n";

            return message == "";
        }

	    /// <summary>
	    /// int.Parse on the first two lines throws if either is missing or not a number. Blank
	    /// lines between pieces may repeat, and any non-empty line after a blank one opens a new
	    /// piece whose rows count from 0.
	    /// </summary>
	    private void ProcessConfigurationFile(StreamReader sr)
        {
            //parsing of first two lines
            pieces.Clear();
            int row = 0;
            string currentLine;
            bool processingPiece = false;
            width = int.Parse(sr.ReadLine());
            height = int.Parse(sr.ReadLine());

            //parsing of remaining lines
            while ((currentLine = sr.ReadLine()) != null)
            {
                if (processingPiece && currentLine == "")
                    processingPiece = false; //end of piece
                else
                    if (!processingPiece && currentLine != "")
                    {
                        pieces.Add(new PieceTemplate());
                        blocks = pieces[pieces.Count - 1].Blocks;
                        processingPiece = true; //beginning of next piece
                        row = 0;
                    }
                if (processingPiece)
                {
                    ProcessLine(currentLine, row);
                    row++;
                }
            }
        }

        /// <summary>
        /// Each '*' becomes a block at (column, row) and '-' is an empty cell, so rows "**" and
        /// "-*" give blocks (0,0), (1,0) and (1,1). Any other character, a space included, throws
        /// FormatException.
        /// </summary>
        private void ProcessLine(string l, int row)
        {
            char[] line = l.ToCharArray();
            for (int x = 0; x < line.Length; x++)
            {
                if (line[x] == '*')
                    blocks.Add(new BlockTemplate(x, row));
                else
                    if (line[x] != '-')
                        throw new FormatException("Unsupported character in file.");
            }
        }

        #endregion
    }
}
