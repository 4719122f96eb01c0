/*
 * Sizes four UISprite panels around a point to frame a cutout; GuideMaskLayer positions it by
 * calling setInfo. Only m_left_up is moved to the point. Each corner's height and width come from
 * the point's distance to the edges of a 3000 by 3000 area.
 */
using UnityEngine;

public class GuideSprite : MonoBehaviour {
    public UISprite m_left_up;
	private WH m_lu_wh;
    public UISprite m_left_down;
	private WH m_ld_wh;
    public UISprite m_right_up;
	private WH m_ru_wh;
    public UISprite m_right_down;
	private WH m_rd_wh;

	private float height = 640;
	private float width = 1136;


    /// <summary>
    /// A zero p_width or p_height falls back to point.x or point.y, so a zero value can't be
    /// requested directly.
    /// </summary>
    public void setInfo(Vector3 point,float p_width = 0,float p_height = 0) {
		width = 3000;
		height = 3000;
		if(p_width == 0){
			p_width = point.x;
		}
		if(p_height == 0){
			p_height = point.y;
		}
		m_left_up.transform.localPosition = point;
		float y = p_height;
		float x = p_width;
		// Example: y = 100 gives 1400 above and 1600 below. A y at or beyond ±1500 clamps the
		// sizes to 0 and 3000.
		if(y >=  height * 0.5f){
			m_lu_wh.heigh = 0;
			m_ru_wh.heigh = 0;
			m_ld_wh.heigh = height;
			m_rd_wh.heigh = height;
		}
		else if(y <= -height * 0.5f){
			m_ld_wh.heigh = 0;
			m_rd_wh.heigh = 0;
			m_lu_wh.heigh = height;
			m_ru_wh.heigh = height;
		}
		else{
			m_lu_wh.heigh = height * 0.5f - y;
			m_ru_wh.heigh = height * 0.5f - y;
			m_ld_wh.heigh = height * 0.5f + y;
			m_rd_wh.heigh = height * 0.5f + y;
		}
		
		if(x >= width * 0.5f){
			m_ru_wh.width = 0;
			m_rd_wh.width = 0;
			m_lu_wh.width = width * 0.5f;
			m_ld_wh.width = width * 0.5f;
		}
		else if(x <= -width * 0.5f){
			m_lu_wh.width = 0;
			m_ld_wh.width = 0;
			m_ru_wh.width = width * 0.5f;
			m_rd_wh.width = width * 0.5f;
		}
		else{
			m_ru_wh.width = width * 0.5f - x;
			m_rd_wh.width = width * 0.5f - x;
			m_lu_wh.width = width * 0.5f + x;
			m_ld_wh.width = width * 0.5f + x;
		}
		
		
		
		m_left_up.height = (int)m_lu_wh.heigh;
		m_left_up.width = (int)m_lu_wh.width;
		m_left_down.height = (int)m_ld_wh.width;
		m_left_down.width = (int)m_ld_wh.heigh;
		m_right_up.height = (int)m_ru_wh.width;
		m_right_up.width = (int)m_ru_wh.heigh;
		m_right_down.height = (int)m_rd_wh.heigh;
		m_right_down.width = (int)m_rd_wh.width;
    }
}
