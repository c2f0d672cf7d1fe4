/*
 * Plain record holding an id, a point value and the isGeted flag.
 */
using System.Security;
using System.Security.Permissions;

public class TreasureSaveData
{
    
	public int    m_id;
	public int    point;
	public bool    isGeted;
	public TreasureSaveData()
	{ 
	}
}
