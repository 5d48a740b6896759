/*
 * Keeps key/value settings in a text file with one key, separator and value per line. The file is
 * loaded lazily into a dictionary, and the whole file is rewritten after each Set, Delete or
 * Clear. A missing file is first restored from a default file when one exists. Get adds an absent
 * key with an empty value, so reading a key also stores it. The typed getters, the settings form,
 * Export and Import all work on that same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FENNEVAN.MachineInfo;
namespace FENNEVAN{
	public class Configurations{
		string filename;
		ConfigurationForm cfgForm;
		/// <summary>
		/// Null means not loaded yet, or that neither the file nor a default was found; the
		/// accessors below call Read whenever they see null.
		/// </summary>
		Dictionary<string, string> configvalue = null;
		
		string defaultFilename = "";
		char splitchar = '=';
		bool isShowWarning = false;
		/// <summary>
		/// Keys used by the RegistedEmail and ActivationKey properties, at indexes 0 and 1.
		/// </summary>
		string[] reservedwords = new string[]{"RegistedEmail", "ActivationKey"};
		
		/// <summary>
		/// Defaults: no default file, '=' as separator and no warning box.
		/// </summary>
		public Configurations(string filename){
			Config(filename, defaultFilename, splitchar, isShowWarning);
		}
		public Configurations(string filename, bool isShowWarning){
			Config(filename, defaultFilename, splitchar, isShowWarning);
		}
		public Configurations(string filename, char separator){
			Config(filename, defaultFilename, separator, isShowWarning);
		}
		public Configurations(string filename, string defaultFilename, char separator, bool isShowWarning){
			Config(filename, defaultFilename, separator, isShowWarning);
		}
		private void Config(string filename,
			                   string defaultFilename, 
		                       char separator, 
		                       bool isShowWarning){
			this.defaultFilename = defaultFilename;
			this.filename = filename;
			this.splitchar = separator;
			this.isShowWarning = isShowWarning;
		}
		public string DefaultFilename{ get{ return defaultFilename; }}
		/// <summary>
		/// File name without its extension, e.g. "settings.cfg" gives "settings".
		/// </summary>
		public string Name           { get{ return new FileInfo(filename).Name.Replace(new FileInfo(filename).Extension, ""); }}
		public string Filename       { get{ return filename; }}
		public string Extension      { get{ return new FileInfo(filename).Extension; }}
		public char Separator        { get{ return splitchar; }}
		public bool IsShowWarning    { get{ return isShowWarning; }}
		/// <summary>
		/// Loads the file into a fresh dictionary, splitting each line at the first separator, so
		/// "a=b=c" yields key "a" and value "b=c". Lines without a separator are skipped, and of
		/// duplicate keys only the first is kept.
		/// </summary>
		private void Read(){
			if(!File.Exists(filename)){
				if(File.Exists(defaultFilename)){
					File.Copy(defaultFilename, filename, true);
				}else{
					if(isShowWarning) MessageBox.Show("Configuration File is missing!\r\n"+filename, "Warning", 
				                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Leaves configvalue null so callers see no entries; Set, Delete and Clear
					// then start from an empty dictionary and their Write creates the file.
					configvalue = null; 
					return;
				}
			}
			string[] texts = File.ReadAllLines(filename);
			configvalue = new Dictionary<string, string>();
			for(int i = 0; i < texts.Length; i++){
				int index = texts[i].IndexOf(splitchar);
				if(index < 0 || texts[i].Length <= index) continue;
				string key = texts[i].Substring(0, index);
				string value = texts[i].Substring(index + 1);
				if(!configvalue.ContainsKey(key)) configvalue.Add(key, value);
			}
		}
		/// <summary>
		/// Rewrites the whole file from the dictionary, creating its folder first. Writes from the
		/// same instance are serialized by the lock on this.
		/// </summary>
		private void Write(){
			lock(this){
				FileInfo fileinfo = new FileInfo(filename);
				if(!fileinfo.Directory.Exists) fileinfo.Directory.Create();
				using(StreamWriter writer = new StreamWriter(filename)){
					foreach(KeyValuePair<string, string> kp in configvalue)
						writer.WriteLine(kp.Key + splitchar + kp.Value);
				}
			}
		}
		public string Get(string key){
			// Separator characters are stripped from keys so a stored key is split the same way
			// when read back; with '=' the key "a=b" becomes "ab".
			key = key.Replace(splitchar.ToString(), "");
			if(configvalue == null) Read();
			// A missing key is added with an empty value and written to disk, so the first Get of
			// a new key creates it in the file.
			if(!ContainKey(key)) Set(key, "");
			if(configvalue.ContainsKey(key))
				return configvalue[key];
			else return "";
		}
		/// <summary>
		/// Like Get, this adds a missing key; it returns 0 for empty or non-numeric text.
		/// </summary>
		public double GetDouble(string key){
			double value;
			if(double.TryParse(Get(key), out value)) return value;
			else return 0;
		}
		public int GetInt(string key){
			int value;
			if(int.TryParse(Get(key), out value)) return value;
			else return 0;
		}
		public void Set(string key, string value){
			key = key.Replace(splitchar.ToString(), "");
			if(configvalue == null) Read();
			// Read leaves null when no file or default exists; starting from an empty dictionary
			// lets Write create the file.
			if(configvalue == null) configvalue = new Dictionary<string, string>();
			if(configvalue.ContainsKey(key)) configvalue[key] = value;
			else configvalue.Add(key, value);
			Write();
		}
		public void Delete(string key){
			key = key.Replace(splitchar.ToString(), "");
			if(configvalue == null) Read();
			if(configvalue == null) configvalue = new Dictionary<string, string>();
			if(configvalue.ContainsKey(key))
				configvalue.Remove(key);
			Write();
		}
		
		public void Clear(){
			if(configvalue == null) Read();
			if(configvalue == null) configvalue = new Dictionary<string, string>();
			configvalue.Clear();
			Write();
		}
		
		/// <summary>
		/// Unlike Get, this never adds the key.
		/// </summary>
		public bool ContainKey(string key){
			key = key.Replace(splitchar.ToString(), "");
			if(configvalue == null) Read();
			if(configvalue == null) return false;
			return configvalue.ContainsKey(key);
		}
		public Dictionary<string, string>.KeyCollection Keys{
			get{
				if(configvalue == null) Read();
				if(configvalue == null) return new Dictionary<string, string>().Keys;
				return configvalue.Keys;
			}
		}
		
		/// <summary>
		/// Returns a copy of the keys, so callers may Set or Delete while looping over it.
		/// </summary>
		public string[] KeysList{
			get{
				if(configvalue == null) Read();
				if(configvalue == null) return new string[0];
				string[] keys = new string[configvalue.Count];
				configvalue.Keys.CopyTo(keys, 0);
				return keys;
			}
		}
		
		public void ShowForm(){ ShowForm(false, null); }
		public void ShowForm(bool isAddable){ ShowForm(isAddable, null); }
		public void ShowForm(Form mdiparent){ ShowForm(false, mdiparent); }
		public void ShowForm(bool isAddable, Form mdiparent){
			// The form is built once and reused until it is closed; isAddable and mdiparent only
			// take effect when a new form is built.
			if(cfgForm == null || cfgForm.IsDisposed){ 
				cfgForm = new ConfigurationForm(this, isAddable);
				if(mdiparent != null && mdiparent.IsMdiContainer)
					cfgForm.MdiParent = mdiparent;
			}
			cfgForm.Show();
			cfgForm.Activate();
		}
		
		public void Export(){
			SaveFileDialog sfd = new SaveFileDialog();
			// Filter built from the extension, e.g. ".cfg" gives "CFG|*.cfg".
			sfd.Filter = this.Extension.Replace(".","").ToUpper() + "|*" + this.Extension;
			sfd.FileName = this.Name;
			if(sfd.ShowDialog() == DialogResult.OK)
				File.Copy(this.Filename, sfd.FileName, true);
		}
		
		/// <summary>
		/// Copies the chosen file over the settings file only if it has the same extension. Returns
		/// false on cancel, on a missing file or on another extension.
		/// </summary>
		public bool Import(){
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = this.Extension.Replace(".","").ToUpper() + "|*" + this.Extension;
			if(ofd.ShowDialog() == DialogResult.OK){
				if(!File.Exists(ofd.FileName)) return false;
				if(new FileInfo(ofd.FileName).Extension != this.Extension){
					MessageBox.Show("Incorrect Filetype");
					return false;
				}
				File.Copy(ofd.FileName, this.Filename, true);
				// The loaded values are dropped, so the next access reads the imported file.
				Config(this.Filename, this.DefaultFilename, this.Separator, this.IsShowWarning);
				configvalue = null;
				return true;
			}else return false;
		}
		
		public string RegistedEmail{
			get{ return Get(reservedwords[0]); }
			set{ Set(reservedwords[0], value); }
		}
		public string ActivationKey{
			get{ return Get(reservedwords[1]); }
			set{ Set(reservedwords[1], value); }
		}
	}
}
