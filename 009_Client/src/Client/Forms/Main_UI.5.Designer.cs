namespace Client.Forms 
{
	partial class Main_UI 
    {
    }
}
