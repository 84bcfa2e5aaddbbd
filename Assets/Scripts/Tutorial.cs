/*
 * Shows the control instructions before a match, choosing the text and icons by GlobalData.Control
 * and GlobalData.isOUYA. After half a second, any mouse press or navigation input loads one of
 * three stadium scenes at random. All text goes through drawText, which reuses one Rect and one
 * GUIStyle, and positions are worked out from the joystick halo and energy bar rectangles.
 */
using UnityEngine;

[System.Serializable]
public class Tutorial : DefaultGUI {
	
	public GUIObject bg;
	public GUIObject logo;
	public GUIObject joystick;
	public GUIObject aureola;
	public GUIObject barra;
	
	
	public Rect r;
	public GUIStyle gs;
	
	private float start_time;
	
	
	public override void CustomStart(){
		start_time=Time.time;
		
		has_bg=true;
		title_anim=true;
		
		bg=new GUIObject("newGUI/fons_tutorial",TextAnchor.MiddleCenter,0,0,null);
		logo=new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,-100,null);
		
		joystick=new GUIObject("newGUI/joystick",TextAnchor.MiddleLeft,90,0,null);
		aureola=new GUIObject("newGUI/joystick_aureola",TextAnchor.MiddleLeft,30,0,null);
		
		barra=new GUIObject("strikerGui/strikerHUD/barra_energia",TextAnchor.MiddleRight,20,0,null);
		
		gs=new GUIStyle();
		gs.font=default_skin.font;
		gs.wordWrap=true;
		
		r=new Rect(0,0,10,10);
		back_button="main_menu";
	}
	
	public override void startAnimUpdate(float size){
		bg.animAlpha(size);
	}
	
	public override void CustomUpdate(){
		if(Input.GetMouseButton(0) || navigateAny()){
			// Input within 0.5 s of the scene starting is ignored.
			if(Time.time-start_time<=0.5f) return;
			// The upper bound is exclusive, so num is 0, 1 or 2, each scene with equal chance.
			int num=Random.RandomRange(0,3);
			if(num==0)
				jumpScene("dayStadiumLevel");
			else if(num==1)
				jumpScene("nightStadiumLevel");
			else
				jumpScene("dawnStadiumLevel");
		}
	}
	
	public override void CustomGUI(){
		bg.draw();
		logo.drawShrink(110);
		if(GlobalData.Control!="KIDS" && !GlobalData.isOUYA){
			joystick.draw();
			aureola.draw();
		}
		barra.draw();
		
		if(GlobalData.Control!="KIDS"){
			if(GlobalData.isOUYA){
				drawText(aureola.rect.xMax+10*xp,aureola.rect.yMin,300*xp,300*yp,"DIRECTION CONTROL", Color.red, TextAnchor.UpperLeft);
				drawText(aureola.rect.xMax+10*xp,aureola.rect.yMin+30*yp,200*xp,300*yp,"Use the left joystick to move your player", Color.black, TextAnchor.UpperLeft);
			}else{
				drawText(aureola.rect.xMax+10*xp,aureola.rect.yMin,300*xp,300*yp,"DIRECTION CONTROL", Color.red, TextAnchor.UpperLeft);
				drawText(aureola.rect.xMax+10*xp,aureola.rect.yMin+30*yp,200*xp,300*yp,"Use the direction control to move your player", Color.black, TextAnchor.UpperLeft);
			}
		}
		if(GlobalData.isOUYA){
			showOUYAButton(barra.rect.xMin-270*xp-20*xp,aureola.rect.yMin-22*yp,"O");
			showControlText("Use a short press of fire button to pass, tackle or jump, do a long press for goal shoot", string.Empty, "Press fire button to start the game!");
			// The prompt icon blinks: it shows when floor(diffTime*2) is odd, e.g. diffTime 0.6
			// gives 1 and shows, 1.1 gives 2 and hides.
			if(Mathf.Floor(diffTime*2)%2 != 0){
				showOUYAButton(Screen.width*0.23f,bg.rect.yMax+26*yp-20*yp,"O");
			}
		} else
			showControlText("Use a short tap to pass, tackle or jump, do a long tap for goal shoot","Press the right side of the screen to pass, jump, shoot or tackle","Touch the screen to start the game!");
	}
	
	public virtual void showControlText(string t1, string t2, string t3){
		drawText(barra.rect.xMin-250*xp,aureola.rect.yMin,240*xp,300*yp, t1, Color.black, TextAnchor.UpperRight);
		// An empty t2, as OUYA passes, leaves out the ACTION heading and its text.
		if(t2!=string.Empty){
			drawText(aureola.rect.xMax+90*xp,aureola.rect.yMin+150*yp, 400*xp,300*yp,"ACTION",Color.red,TextAnchor.UpperLeft);
			drawText(aureola.rect.xMax+90*xp,aureola.rect.yMin+180*yp, 400*xp,300*yp,t2, Color.black,TextAnchor.UpperLeft);
		}
		if(Mathf.Floor(diffTime*2)%2!=0) drawText(0,bg.rect.yMax+30*yp,Screen.width,30*yp,t3,Color.red,TextAnchor.UpperCenter);
	}
	
	/// <summary>
	/// Overwrites the shared r and gs on each call, so colour and alignment must be set again every
	/// time, as here.
	/// </summary>
	public virtual void drawText(float x,float y,float w,float h,string t,Color c,TextAnchor a){
		r.xMin=x;
		r.yMin=y;
		r.xMax=x+w;
		r.yMax=y+h;
		gs.normal.textColor=c;
		gs.alignment=a;
		GUI.Label(r,t,gs);
	}
	
}
