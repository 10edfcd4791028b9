namespace UserControls.Utility
{
    /// <summary>
    /// Holds one radius per corner. All reads back as the shared value only when the four are
    /// equal, and as -1 otherwise.
    /// </summary>
    public class CornerRadius
    {
        public int TopLeft { get; set; }

        public int TopRight { get; set; }

        public int BottomLeft { get; set; }

        public int BottomRight { get; set; }
        /// <summary>
        /// Sets all corners to the same corner radius value
        /// </summary>
        public int All
        {
            get
            {
                if (TopLeft == TopRight &&
                    TopRight == BottomLeft &&
                    BottomLeft == BottomRight)
                {
                    return TopLeft;
                }
                // -1 flags mixed corners, so a caller cannot tell it apart from four corners that
                // were each set to -1.
                return -1; // CornerRadius doesn't have all the same values
            }
            set { TopLeft = TopRight = BottomLeft = BottomRight = value; }
        }

        /// <summary>
        /// The setter of All writes every corner, so mixed corners all become -1 here.
        /// </summary>
        private void SetAll()
        {
            if (TopLeft == TopRight &&
                TopRight == BottomLeft &&
                BottomLeft == BottomRight)
            {
                All = TopLeft;
            }
            else
            {
                All = -1; // CornerRadius doesn't have all the same values
            }
        }
    }
}
