/*
 * Queries WMI for Win32_Processor instances once and caches the collection in a static field for
 * the rest of the process. Each getter returns one entry per processor, for its id, name or device
 * id, in the collection's order.
 */
using System.Management;
namespace FENNEVAN.MachineInfo{
	public class CPU {
		static ManagementObjectCollection moc = null;
		static void GetCPU(){
			ManagementClass mc = new ManagementClass("Win32_Processor");
			moc = mc.GetInstances();
		}

		public static int CPUCount(){
			if( moc == null )  GetCPU();
			return moc.Count;
		}

		public static string[] GetCPUId(){
			if( moc == null )  GetCPU();
			// The array is sized from the cached count, so the loop fills each slot once.
			string[] var = new string[CPUCount()];
			int index = 0;
			foreach( ManagementObject mo in moc ){
				var[index] = mo.Properties["ProcessorId"].Value.ToString();
				index++;
			}
			return var;
		}
		
		public static string[] GetCPUName(){
			if( moc == null )  GetCPU();
			string[] var = new string[CPUCount()];
			int index = 0;
			foreach( ManagementObject mo in moc ){
				var[index] = mo.Properties["Name"].Value.ToString();
				index++;
			}
			return var;
		}
		public static string[] GetCPUDeviceID(){
			if( moc == null )  GetCPU();
			string[] var = new string[CPUCount()];
			int index = 0;
			foreach( ManagementObject mo in moc ){
				var[index] = mo.Properties["DeviceID"].Value.ToString();
				index++;
			}
			return var;
		}
	}
} 
