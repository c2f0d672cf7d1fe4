/*
 * Plain data record for one task: its id, type, name and description, the item type and count to
 * collect, whether it can be done once only, its range, its coin, score and item rewards, and its
 * current state.
 */
using System.Security;
using System.Security.Permissions;

public class TaskInfo
{
    public int        m_ID;                                        //任务ID
    public TaskType    m_type;                                    //任务类型
    public string     m_name;                                      //任务名称
    public string     m_tip;                                       //任务描述
    public int        m_itemNum;                                   //任务需要收集的物品个数
    /// <summary>
    /// Item type stored alongside the collection count above.
    /// </summary>
    public ItemType     m_itemType;
    public bool       m_isOnce;                                    //是否只能完成一次
    public int        m_range;                                    //完成任务的范围
    public int        m_coins;                                    //任务完成获得的金币数
    public int        m_score;                                    //任务完成获得的魔法值
    public int        m_rewardID;                                    //任务奖励(物品ID), 读Treasure表
    public int        m_rewardNum;                                //牌子数量
    public TaskState    m_state;                                  //状态：0-未领取，1-完成待提交，2-完成已提交
}
