// 常量定义
public class Const
{
    // 剧情角色 (对话表 talk 中的 Speaker/Listener, 0 为无人; 100 以上为物品)
    public enum EActor
    {
        MINA = 1,           // 米娜
        COCO = 2,           // 贝露
        ELIN = 3,           // 依依
        CINDERELLA = 4,     // 灰姑娘
        SNOW_WHITE = 5,     // 小蕊
        QUEEN = 6,          // 王后
        PRINCESS = 7,       // 白雪公主
        MAGIC_MIRROR = 8,   // 魔镜
        KNIGHT = 9,         // 骑士
        NARRATION = 10,     // 旁白
        ASHES = 11,         // ？？？
        PLAYER_LOSE = 12,   // 玩家失败(无名字)
    }

    // 剧情NPC
    public enum NPCType
    {
        NPC_STUDENT = 20,       // 同学
        NPC_STORE_OWNER = 21,   // 店长
        NPC_LUYAN = 22,         // 陆彦
        NPC_FUJUAN = 23,        // 福卷
        NPC_GUARD1 = 24,        // 侍卫1
        NPC_GUARD2 = 25,        // 侍卫2
        NPC_ANYA = 26,          // 安雅
        NPC_PASSER = 27,        // 路人
        NPC_BEIKUI = 28,        // 北葵
        NPC_MOSI = 29,          // 漠祀
        NPC_DOCTOR = 30,        // 医生
        NPC_QIANQIAN = 31,      // 浅浅
        NPC_MEOW = 32,          // 喵喵
        NPC_PRINCE = 33,        // 王子
        NPC_WITCH = 34,         // 黑天鹅魔女
        NPC_OTHELLO = 35,       // 白天鹅奥赛罗公主
        NPC_LG = 36,            // 美人鱼
        NPC_MERMAID = 37,       // (无名字)
    }
}
