/*
 * Row data for a file list; Size and Date stay strings, and FileDetailsComparer parses them when
 * sorting.
 */
using System;
using System.Drawing;
namespace UserControls
{
    public class FileDetails
    {
        public string Path { get; set; }
        public string Size { get; set; }
        public string Date { get; set; }
        public Image Img { get; set; }
        public FileType Type { get; set; }
    }
}
