using UnityEngine;
using System;

public sealed class PtlDefs
{
	public const Int16	PTL_LOGIN						=	10000;	//登录封包,	cs->gs
	public const Int16	PTL_LOGIN_SUCCESS		        =	10004;	//登录成功,	gs->cs
	public const Int16	PTL_KEEP_ALIVE					=	10006;	//心跳,	cs->gs

	public const	Int16   PTL_JOIN_GUILD				=   11000 ;	// 加入军团   ls->gs
	public const	Int16   PTL_GUILD_MESSAGE			=   11100 ;  // 军团消息通知gs->cs
	public const	Int16   PTL_QUIT_GUILD				=   11001 ;	// 退出军团   ls->gs


	public const	Int16   PTL_REQUST_SOILDER 		 = 11110 ;		//gs->cs派兵请求
	public const	Int16   PTL_SEND_SOILDER			 = 11111 ;		//cs->gs派兵

}
