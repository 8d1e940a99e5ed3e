/// <summary>
/// Values are implicit and sequential, so inserting a member shifts every later value unless it is
/// given an explicit number.
/// </summary>
public enum SkillEffectType
{
	None,
	//变速
	EffectTargetSpeed,//1
	EffectSelfSpeed,//2
	//持续伤害
	Dot,//3
	//冰冻
	Freeze,//4
	//无敌
	Invincible,//5
	//推动
	Shove,//6
	//隐身
	Invisible,//7
	//反射
	Reflect,//8
	SuperReflect,//9
	//交换位置
	ExchangePosition,//10
	//疾跑
	Sprint,//11
	//自燃
	SelfIgnition,//12
	//沉默
	Silent,//13
	//跳跃
	Jump,//14
	//神圣光环
	Honor = 46,
	//拉住
	Haul = 15,
	//减伤
	DamageReduction,
	//增益
	HolyLight,
	//解除增益
	RemoveBuff,
	//解除减益
	RemoveDeBuff,
	//停止特效
	STOP, 
	//加血
	RecoverHP,//21
	//阿萨纳西
	Athanasy,
	//免疫减益
	ImmuneDeBuff,//23
	//增加受伤害
	BeDamageInCrease,//24
	GroupDot,//25 //残影中毒
	Vacuum,//26 //吸入
	Attraction,//27 //吸引效果
	RefreshCd,//28 //技能刷新cd
	//篡改时间
	RefreshOtherSkillCd,//29
	//减少技能cd
	RefreshCurCd, //30
	ReUseSkill, //31
	SpeedUp, //32
	//嗜血
	BloodRage,//33
	//护盾
	Shield,//34
	//技能伤害提升
	SkillDamageUp,//35
	//技能伤害提升 （当前血值低时）
	SkillDamageUp_Special,//36
	//去除特殊技能的buff
	RemoveSpecialSkillBuff,//37
	//技能加成 根据自身的当前血量
	SkillDamageAdditionalByHealth,//38
	//技能加成 根据当前减益效果进行加成
	SkillDamageAdditionalByDebuff,//39
	//周期性吸血 
	SuckBlood,//40
	//暴击技能触发时提升暴击
	SkillCriticalUp,//41
	//技能提升生命上线
	MaxHealthUp,//42	
	//技能冷却缩减
	SkillCdCoolDown,//43
	//技能提供经验加速
	ExpSpeedUp,//44
	//冲刺并增加速度
	SprintAndAddSpeedArea,//45
	/// <summary>
	/// This is pinned to 47, just after Honor (46), so the members below run on as 48 and up.
	/// </summary>
	AddActiveSkill = 47,//47
	//吸收到指定位置
	HaulToPosition,
	//囚禁
	Imprison,
	//闪现
	Flash,
	//隐藏皮肤
	HideSkin,
	//眩晕
	Stun,
	//吸血（一段时间的吸血）
	SuckBloodOnce,
	//反射伤害
	ReflectDamage,
	//速度降低
	SpeedDown,
	//术士的推动
	WarlockShove = 57,
	//羊
	BecomeSheep,
	//在仇恨值最高的玩家后面爆一个岩浆球
	LavaDamage,
	//附加武器
	AddWeapon_1,
	//周遭加速
	AddAroundSpeed,
	//添加每次攻击，附加一个攻击
	AddAttack,
	//强推
	ForceShove,
	//快速击杀
	FastKill,
	//火焰攻击
	FireAttack,
	//冰攻击
	IceAttack,
	//雷攻击
	LightningAttack,
	//光攻击 光攻击 .
	LightAttack,
	//毒攻击
	PoisonAttack,
	//5秒后原地重生
	Reborn,
	//技能和武器加成伤害 immuneRepel 只有火把有属性
	//参数2是用第几个武器有(现在枪旋风有)
	FullFirePower,
	AddWeapon_2,
	//提高心的数量
	AddHeartCount,
	//链
	Chain,
	//拆分自身
	Division,
	//无视是否能攻击的判断
	IgnoreCheckDis,
	AddGold,
	ImmuneLimitMoveBuff,
	/// <summary>
	/// Pinned to 81, so ImmuneLimitMoveBuff is 78 and 79 and 80 have no member.
	/// </summary>
	OtherAddDamage1 = 81,
	OtherAddDamage2,
	KillEnemyAddAtk,
	PoisonDot,
	PoisonSpeedDown,//85
	Tornado,//86

	Fear,//87恐惧

	AddPassiveSkill,//88群控术（自动吸引周围的怪物围绕角色）

	PoisonDot_SSS,//89立即中毒

	DelayDamage,//90延时伤害 建筑新机制

	SpeedFaster,//91
	//回复生命一次
	RecoverHpOnce,
	//任务完成时回复生命
	MissionCompelteRecoverHp,
}
