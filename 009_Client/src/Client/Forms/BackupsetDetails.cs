/*
 * Holds a backup set's name, an item count and a list of item strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Client;
using Client.Utility;

namespace Client.Forms
{
	public class BackupsetDetails
	{
		public string BackupsetName = "";
		public int ItemCount = 0;
		public List<String> lstBkpItems = new List<string>();
	} 
}
