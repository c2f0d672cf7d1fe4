/*
 * Switches the task screen between three panels (tasks, achievements and treasure) using two tab
 * buttons whose toggle states and sprite depths mark the selected tab. Start wires close and both
 * tabs, and each tab click plays the ok sound and calls the matching Show method. Task and
 * achievement lists are refreshed only when their panel goes from hidden to shown. The treasure
 * view shows its own object, hides the back item, and marks the tabs the same way as ShowAchive.
 * Closing plays the back sound and returns to player selection.
 */
using UnityEngine;

public class UITask : MonoBehaviour {
		
		public GameObject m_btnTask;
		public GameObject m_pressTask;
		public GameObject m_btnAchive;
		public GameObject m_pressAchive;
		
		public GameObject m_btnClose;
		
		public GameObject m_Task;
		public GameObject m_Achive;
		public GameObject m_Treasure;
		
		public GameObject m_treasureObj;
		public GameObject m_backItem;
		
		void Start() {
				UIEventListener.Get( m_btnClose ).onClick = OnClose;
				UIEventListener.Get( m_btnTask ).onClick = OnTask;
				UIEventListener.Get( m_btnAchive ).onClick = OnAchive;
		}
		
		void Update() {
		}
		
		void OnTask( GameObject obj ) {
				if( obj == m_btnTask ) {
						SoundManager.instance.PlayingSound("ok");
						ShowTask();
				}
		}
		
		void OnAchive( GameObject obj ) {
				if( obj == m_btnAchive ) {
						SoundManager.instance.PlayingSound("ok");
						ShowAchive();
				}
		}
		
		void OnClose( GameObject obj ) {
				if( obj == m_btnClose ) {
						OnReturn();
				}
		}
		
		public void ShowTask() {
				// Refreshing only on activation means clicking the tab that is already open does
				// not rebuild the task list.
				if( !m_Task.activeSelf )
				{
					m_Task.SetActive( true );
					m_Task.GetComponent<TaskItem>().UpdateTaskList();
				}
				m_treasureObj.SetActive( false );
				m_Achive.SetActive( false );
				m_Treasure.SetActive( false );
				m_backItem.SetActive( true );
				this.m_btnTask.GetComponent<UIToggle>().value = false;
				this.m_btnAchive.GetComponent<UIToggle>().value = true;	
				// The selected tab button sits at depth 5, above the other button and its pressed
				// sprite.
				m_btnTask.GetComponent<UISprite>().depth = 5;
				m_btnAchive.GetComponent<UISprite>().depth = 0;
				m_pressAchive.GetComponent<UISprite>().depth = 1;
		}
		
		public void ShowTreasure() {
				m_Task.SetActive( false );
				m_Achive.SetActive( false );
				m_treasureObj.SetActive( true );
				m_Treasure.SetActive( true );
				m_backItem.SetActive( false );
				this.m_btnAchive.GetComponent<UIToggle>().value = false;
				this.m_btnTask.GetComponent<UIToggle>().value = true;
				m_btnTask.GetComponent<UISprite>().depth = 0;
				m_pressTask.GetComponent<UISprite>().depth = 1;
				m_btnAchive.GetComponent<UISprite>().depth = 5;
		}
		
		public void ShowAchive() {
				m_Task.SetActive( false );
				if( !m_Achive.activeSelf )
				{
					m_Achive.SetActive( true );
					m_Achive.GetComponent<AchiveItem>().UpdateAchiveState();
				}
				m_treasureObj.SetActive( false );
				m_Treasure.SetActive( false );
				m_backItem.SetActive( true );
				this.m_btnAchive.GetComponent<UIToggle>().value = false;
				this.m_btnTask.GetComponent<UIToggle>().value = true;
				m_btnTask.GetComponent<UISprite>().depth = 0;
				m_pressTask.GetComponent<UISprite>().depth = 1;
				m_btnAchive.GetComponent<UISprite>().depth = 5;
		}
		
		public void UpdateAchiveList() {	
		}
		
		public void UpdateAchvieState() {
				// Refreshes achievement state whether or not the achievement panel is currently
				// shown.
				m_Achive.GetComponent<AchiveItem>().UpdateAchiveState();
		}
		
		void OnReturn() {
				SoundManager.instance.PlayingSound("back");
				UIManage.instance.ShowSelectPlayer();
		}
}
