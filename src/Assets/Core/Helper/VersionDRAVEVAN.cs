/*
 * Holds a five-part dotted version string and compares versions by selected parts. Only a string
 * with exactly five parts is taken; otherwise the defaults 1.0.0.0.0 stay. CompareTo weighs only
 * the major and protocol parts, and the build part has its own comparers.
 */
using System;

namespace Assets.Core.Helper
{
	public class VersionDRAVEVAN
	{
		public string majorVer = "1";
		public string sdkVer = "0";
		public string protocolVer = "0";
		public string buildVer = "0";
		public string channelVer = "0";
		public VersionDRAVEVAN (string ver)
		{
			string[] vers = ver.Split (new char[] { '.' });
			

			if (vers.Length == 5) {
				majorVer = vers[0];
				sdkVer = vers[1];
				protocolVer = vers [2];
				buildVer = vers [3];
				channelVer = vers [4];
			}
		}
		
		public string GetVersion ()
		{
			return majorVer + "." + sdkVer + "." + protocolVer + "." + buildVer + "." + channelVer;
		}
		
		public int CompareTo (VersionDRAVEVAN version)
		{
			if (version == null) {
				return 0;
			}
			
			// Longer major strings rank higher, so "10" beats "9"; equal lengths compare
			// ordinally, so "2" against "3" gives a negative result.
			int nRet = majorVer.Length != version.majorVer.Length ? majorVer.Length.CompareTo (version.majorVer.Length) : string.CompareOrdinal (majorVer, version.majorVer);
			if (nRet != 0)
				return nRet;
			
			try{ 
				
				// Protocol parts compare as integers, so 5 against 12 gives -1; if either fails to
				// parse, the exception is swallowed and 0 is returned.
				int ownVer = int.Parse (protocolVer);
				int otherVer = int.Parse (version.protocolVer);
				
				if (ownVer > otherVer)
					nRet = 1;
				else if (ownVer < otherVer)
					nRet = -1;
				else
					nRet = 0;
				
			}
			catch (Exception ex) {
				
			}
			if (nRet != 0)
				return nRet;
			
			return nRet;
		}
	
		public int BuildVerCompareTo(int nBuildVerOther)
		{
			int nRet = 0;

			try{ 
				// Unparsable build text makes the result 0, the same as equal.
				int ownVer = int.Parse (buildVer);
				
				if (ownVer > nBuildVerOther)
					nRet = 1;
				else if (ownVer < nBuildVerOther)
					nRet = -1;
				else
					nRet = 0;
				
			}
			catch (Exception ex) {
				
			}
			
			if (nRet != 0)
				return nRet;
			return nRet;
		}
		
			public int BuildVerCompareTo(VersionDRAVEVAN  version)
		{
			int nRet = 0;
			if (version == null) {
				return nRet;
			}
			try{ 
				int ownVer = int.Parse (buildVer);
				int otherVer = int.Parse (version.buildVer);
				if (ownVer > otherVer)
					nRet = 1;
				else if (ownVer < otherVer)
					nRet = -1;
				else
					nRet = 0;
				
			}
			catch (Exception ex) {
				
			}
			
			if (nRet != 0)
				return nRet;
			return nRet;
		}
		
	}
}
