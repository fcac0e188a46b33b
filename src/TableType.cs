/// <summary>
/// Members from FaceTable to tb_stage_tower take implicit values 0 through 39 in declaration order
/// (FaceTable 0, tb_stage 2, tb_stage_tower 39). Inserting, removing or reordering one there
/// changes the number of every later member in that run. New entries belong at the end of the run
/// and must stay below 500. From FilteringTable on, the values are explicit (500 to 510, then 1000
/// and 1001), so they keep their numbers whatever changes above them. Any value stored or sent as
/// an int would take on a different meaning if the implicit run shifted.
/// </summary>
public enum TableType
{
	/// <summary>
	/// 페이스 테이블.
	/// </summary>
	FaceTable,

	/// <summary>
	/// 룩 테이블.
	/// </summary>
	LookTable,

	/// <summary>
	/// 스테이지 테이블.
	/// </summary>
	tb_stage,

	/// <summary>
	/// 대결 등급 테이블.
	/// </summary>
	DuelGradeTable,

	/// <summary>
	/// 대결 보상 테이블.
	/// </summary>
	DuelRewardTable,

	/// <summary>
	/// 상점 테이블.
	/// </summary>
	tb_shop,

	/// <summary>
	/// 스타터 패키지 테이블.
	/// </summary>
	tb_package_starter,

	/// <summary>
	/// 월간 패키지 테이블.
	/// </summary>
	tb_package_monthly,

	/// <summary>
	/// PC 레벨 테이블.
	/// </summary>
	tb_pc_level,


	/// <summary>
	/// 용병 테이블.
	/// </summary>
	tb_merc,

	/// <summary>
	/// 용병 레벨 테이블.
	/// </summary>
	tb_merc_level,

	/// <summary>
	/// 아이템(장비/소비) 테이블.
	/// </summary>
	ItemTable,

	/// <summary>
	/// 장비 강화 테이블.
	/// </summary>
	tb_strengthen_item,

	/// <summary>
	/// 장비 강화 세트 보너스 테이블.
	/// </summary>
	tb_strengthen_bonus,

	/// <summary>
	/// 용병 조건 테이블.
	/// </summary>
	MercConditionTable,

	/// <summary>
	/// 몬스터 레벨 테이블.
	/// </summary>
	tb_mob_leveled,

	/// <summary>
	/// 몬스터 조건 테이블.
	/// </summary>
	MonsterConditionTable,

	/// <summary>
	/// 몬스터 테이블.
	/// </summary>
	tb_mob,

	/// <summary>
	/// 일반 상점 테이블.
	/// </summary>
	NormalShopTable,

	/// <summary>
	/// 플레이어 조건 테이블.
	/// </summary>
	PlayerConditionTable,

	/// <summary>
	/// 스킬 테이블.
	/// </summary>
	tb_skill,

	/// <summary>
	/// 서브 스킬 테이블.
	/// </summary>
	SubSkillTable,

	/// <summary>
	/// 용병 강화 테이블.
	/// </summary>
	tb_strengthen_merc,

	/// <summary>
	/// 용병 한계돌파 과금 테이블.
	/// </summary>
	MercLimitOffFeeTable,

	/// <summary>
	/// 조합 스킬 테이블.
	/// </summary>
	tb_skill_team,

	/// <summary>
	/// 조합서 아이템 테이블.
	/// </summary>
	tb_ticket_item,

	/// <summary>
	/// 조합서 용병 테이블.
	/// </summary>
	tb_ticket_merc,

	/// <summary>
	/// 미션 테이블.
	/// </summary>
	tb_mission,

	/// <summary>
	/// 튜토리얼 요약 테이블.
	/// </summary>
	tb_tutorial_summary,

	/// <summary>
	/// 튜토리얼 상세 테이블.
	/// </summary>
	tb_tutorial_detail,

	/// <summary>
	/// 튜토리얼 강제조작 테이블.
	/// </summary>
	tb_tutorial_force,

	/// <summary>
	/// 튜토리얼 포지션 테이블.
	/// </summary>
	tb_tutorial_pos,

	/// <summary>
	/// 캐릭터 초기화 테이블.
	/// </summary>
	tb_char_initialize,

	/// <summary>
	/// 편성 위치 테이블(플레이어).
	/// </summary>
	tb_formation_player,

	/// <summary>
	/// 편성 위치 테이블(몬스터).
	/// </summary>
	tb_formation_mob,

	/// <summary>
	/// 편성 버프 테이블.
	/// </summary>
	tb_formation_buff,

	/// <summary>
	/// 용병 승급 테이블.
	/// </summary>
	tb_promote,

	/// <summary>
	/// 출석부 테이블.
	/// </summary>
	tb_attend,

	/// <summary>
	/// VIP 레벨 테이블.
	/// </summary>
	tb_vip_level,

	/// <summary>
	/// 무한 탑 테이블.
	/// </summary>
	tb_stage_tower,


	/// <summary>
	/// 필터링 테이블.
	/// </summary>
	FilteringTable = 500,

	/// <summary>
	/// 인트로 무비 테이블.
	/// </summary>
	IntroMovieTable = 501,

	/// <summary>
	/// 스킬툴팁 테이블.
	/// </summary>
	SkillTooltipTable = 502,


	/// <summary>
	/// 텍스트 테이블(아이템).
	/// </summary>
	tb_text_item = 503,

	/// <summary>
	/// 텍스트 테이블(용병).
	/// </summary>
	tb_text_merc = 504,

	/// <summary>
	/// 텍스트 테이블(몬스터).
	/// </summary>
	tb_text_mob = 505,

	/// <summary>
	/// 텍스트 테이블(스테이지).
	/// </summary>
	tb_text_stage = 506,

	/// <summary>
	/// 텍스트 테이블(스테이지 스토리).
	/// </summary>
	tb_text_stage_info = 507,

	/// <summary>
	/// 텍스트 테이블(튜토리얼).
	/// </summary>
	tb_tutorial_text = 508,

	/// <summary>
	/// 웹뷰 URL 테이블.
	/// </summary>
	WebViewUrlTable = 509,


	/// <summary>
	/// 팁 테이블.
	/// </summary>
	tb_tip_text = 510,


	/// <summary>
	/// 텍스트 변환 테이블.
	/// </summary>
	TextTranslation = 1000,

	/// <summary>
	/// 오디오 테이블.
	/// </summary>
	AudioTable = 1001
}
