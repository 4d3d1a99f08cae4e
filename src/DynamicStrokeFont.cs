/*
 * Wraps a dynamic Font so text is drawn from an outlined copy of its glyph atlas. Requesting
 * characters adds them to the font texture, then schedules one end-of-frame coroutine on the
 * helper object; mDirty keeps only one pending. The coroutine resizes the render texture to the
 * atlas and blits the atlas into it through the blit material with stroke offsets. Glyph lookups
 * shift UVs by m_UVOffset pixels so the show material samples that copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class DynamicStrokeFont : ScriptableObject
{
	public Font     m_Font;
	public int      m_Size = 32;
    public FontStyle m_FontStyle = FontStyle.Bold;
	public int      m_StrokeWidth = 3;
	public int      m_UVOffset = 4;
	public Material m_ShowMaterial;
	public Material m_BlitMaterial;
	public RenderTexture m_RenderTexture;
	private int     mTextureWidth = 256;
	private int     mTextureHeight= 256;
	private bool    mDirty;

	
	public Material material
	{
		get { return m_ShowMaterial; }
		// The setter writes the wrapped font's material, not the show material the getter returns.
		set { m_Font.material = value; } 
	}
	
	public Font.FontTextureRebuildCallback textureRebuildCallback
	{
		get { return m_Font.textureRebuildCallback; }
		set { m_Font.textureRebuildCallback = value; }
	}

	public bool GetCharacterInfo(char ch, out CharacterInfo info) {
		var ret = m_Font.GetCharacterInfo(ch, out info, m_Size, m_FontStyle);
		var rc = info.uv;
		// Flipped glyphs shift along y instead of x; offset 4 on a 256-high texture lowers uv.y by
		// 4/256 = 0.015625.
		if (info.flipped) {
			info.uv = new Rect(rc.x, rc.y - (float)m_UVOffset / mTextureHeight, rc.width, rc.height);
		}
		else {
			info.uv = new Rect(rc.x + (float)m_UVOffset / mTextureWidth, rc.y, rc.width, rc.height);
		}
		return ret;
	}

	public void RequestCharactersInTexture(string characters) {
		StringBuilder sb = new StringBuilder();
		foreach (char c in characters) {
			m_Font.HasCharacter(c);
			sb.Append(c);
		}

		m_Font.RequestCharactersInTexture(sb.ToString(), m_Size, m_FontStyle);
		
		if( !mDirty ) {
			mDirty = true;
			DynamicStrokeFontHelper.Instance.StartCoroutine(RefreshRenderTexture());
		}
	}

	IEnumerator RefreshRenderTexture() {
		yield return new WaitForEndOfFrame();
		
		Texture tex = m_Font.material.mainTexture;
		int txW = tex.width;
		int txH = tex.height;

		// Only a changed atlas size releases and recreates the render texture, clearing and then
		// restoring RenderTexture.active around it.
		if (mTextureWidth != txW || mTextureHeight != txH) {
			bool isActive = false;
			if (RenderTexture.active == m_RenderTexture) {
				RenderTexture.active = null;
				isActive = true;
			}
			m_RenderTexture.Release();
			m_RenderTexture.width = txW;
			m_RenderTexture.height = txH;
			mTextureWidth = txW;
			mTextureHeight = txH;
			m_RenderTexture.Create();
			if (isActive) {
				RenderTexture.active = m_RenderTexture;
			}
		}

		float sw = m_StrokeWidth;
		// Stroke width in pixels becomes UV units: 3 on a 512-wide atlas gives _OffsetX 3/512 ≈
		// 0.00586.
		m_BlitMaterial.SetFloat("_OffsetX", sw / txW);
		m_BlitMaterial.SetFloat("_OffsetY", sw / txH);
		m_RenderTexture.MarkRestoreExpected();
		Graphics.Blit(tex, m_RenderTexture, m_BlitMaterial);
		RenderTexture.active = null;
		mDirty = false;
	}

    public CharacterInfo[] characterInfo
	{
		get { return m_Font.characterInfo; }
		set { m_Font.characterInfo = value; }
	}

    public string[] fontNames
	{
		get { return m_Font.fontNames; }
		set { m_Font.fontNames = value; }
	}
	
	//Obsolete function...
	public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) {	return GetCharacterInfo(ch, out info); }
	/// <summary>
	/// Size and style are ignored; m_Size and m_FontStyle always apply.
	/// </summary>
	public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style) { return GetCharacterInfo(ch, out info); }
	public bool HasCharacter(char c) { return m_Font.HasCharacter(c); }
	public void RequestCharactersInTexture(string characters, int size) {RequestCharactersInTexture(characters);}
	public void RequestCharactersInTexture( string characters, int size, FontStyle style ) {RequestCharactersInTexture(characters);}
}
