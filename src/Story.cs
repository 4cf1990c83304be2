/*
 * Plays a scripted story scene. Each page of the chosen script is a string of dialogue text mixed
 * with brace tokens, and Update reads it one character per frame: plain characters go into the
 * text window, and tokens start fades, pauses, name plates, titles, music, sound, battle
 * animations and scene moves. Start picks the script from chapter, epilogue and manual, which Init
 * or InitSettingManual set beforehand, patches it for the current mode and round, and builds the
 * character models and UI objects. One Mode field drives a per-frame state machine, while a
 * separate scene-move flag runs staged animations alongside it, and LateUpdate copies the plain
 * models onto their UI objects every frame. NextPage, PlayAll, EpiLastNext and
 * ProStoryTutorialSkip are the public ways to advance, fast-forward or leave the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Story : MonoBehaviour {

  /// <summary>
  /// States of the end-of-epilogue flow kept in epiMove. It is NONE until an {s} token opens the
  /// share panel and sets LAST; EpiLastNext sets NEXT, and only with NEXT does NextPage end an
  /// epiStory scene.
  /// </summary>
  private const int EPI_MOVE_NONE = 0;
  private const int EPI_MOVE_LAST = 1;
  private const int EPI_MOVE_NEXT = 2;

  /// <summary>
  /// Frames per walk or flap image in GetWalkNum: with 10, the image index alternates between 0 and
  /// 1 every 10 frames.
  /// </summary>
  private const int CHA_INTERVAL = 10;
  /// <summary>
  /// Frames per attack pose. The hero shows pose 2 for the first 10 frames of a swing and pose 3
  /// for the next 10, and the slash image is visible during the second half.
  /// </summary>
  private const int EFF_INTERVAL = 10;

  /// <summary>
  /// Kinds of scene move, chosen by the letter after {b: c common, s chapter-specific, t tutorial,
  /// o outline. The number after the letter is then matched against the constant group for that
  /// kind.
  /// </summary>
  private const int MOVE_TYPE_COMMON = 0;
  private const int MOVE_TYPE_CHAPTER = 1;
  private const int MOVE_TYPE_TUTORIAL = 2;
  private const int MOVE_TYPE_OUTLINE = 3;

  /// <summary>
  /// Move ids for {bcN}. They work in any chapter and are handled in the MOVE_TYPE_COMMON branch of
  /// Update.
  /// </summary>
  private const int CHAPTER_COMMON_BRAVE_NORMAL = 0;
  private const int CHAPTER_COMMON_BRAVE_PINCH = 1;
  private const int CHAPTER_COMMON_BRAVE_KAERU = 2;
  private const int CHAPTER_COMMON_BRAVE_ARAWARERU = 3;
  private const int CHAPTER_COMMON_ENEMY_DEFEAT = 4;
  private const int CHAPTER_COMMON_PLAYER_NO_DYING = 5;
  
  /// <summary>
  /// Move ids for {bsN}. Update honours them only when chapter equals the group's chapter, so one
  /// number means different moves in different chapters; for example, 0 is one move in chapter 0,
  /// another in chapter 2 and another in chapter 3.
  /// </summary>
  private const int CHAPTER0_FAIRY_APPEAR = 0;
  private const int CHAPTER0_FAIRY_UE_IDO = 1;
  private const int CHAPTER0_FAIRY_HIDARI_IDO = 2;
  
  private const int CHAPTER2_ENEMY_HUKKATU = 0;
  private const int CHAPTER2_CORE_ARAWARERU = 1;
  private const int CHAPTER2_CORE_EXPLOSION = 2;
  private const int CHAPTER2_WINDOW_MODORU = 3;

  private const int CHAPTER3_ENEMY_BARRIER = 0;
  private const int CHAPTER3_ENEMY_NO_BARRIER = 1;

  private const int CHAPTER4_QUEEN_UE_IDO = 0;
  private const int CHAPTER4_METEO_ARAWARERU = 1;
  private const int CHAPTER4_METEO_TIKAZUKU = 2;
  private const int CHAPTER4_METEO_EXPLOSION = 3;
  private const int CHAPTER4_WINDOW_MODORU = 4;
  private const int CHAPTER4_FAIRY_DYE = 5;
  private const int CHAPTER4_ALL_TIKAZUKU = 6;
  private const int CHAPTER4_FAIRY_HUKKATU = 7;
  private const int CHAPTER4_FAIRY_HIDARI = 8;
  private const int CHAPTER4_FAIRY_MIGI = 9;

  /// <summary>
  /// Tutorial page ids for {btN}. Pages that carry no {bt} token start no move, so the tutorial
  /// panel keeps whatever arrows the previous page set up.
  /// </summary>
  private const int TUTORIAL_PAGE_0 = 0;
  private const int TUTORIAL_PAGE_1 = 1;
  private const int TUTORIAL_PAGE_2 = 2;
  private const int TUTORIAL_PAGE_4 = 4;
  private const int TUTORIAL_PAGE_6 = 6;
  private const int TUTORIAL_PAGE_7 = 7;
  private const int TUTORIAL_PAGE_9 = 9;
  private const int TUTORIAL_PAGE_10 = 10;
  private const int TUTORIAL_PAGE_12 = 12;
  private const int TUTORIAL_PAGE_13 = 13;
  private const int TUTORIAL_PAGE_14 = 14;
  private const int TUTORIAL_PAGE_15 = 15;

  /// <summary>
  /// Outline move ids for {boN}, used by the opening crawl of chapter 0's prologue: show the panel,
  /// scroll the first and then the second text, fade the cover and texts out, then hide the panel.
  /// </summary>
  private const int OUTLINE_IMAGE = 0;
  private const int OUTLINE_TEXT_1 = 1;
  private const int OUTLINE_TEXT_2 = 2;
  private const int OUTLINE_TEXT_3 = 3;
  private const int OUTLINE_COVER = 4;
  private const int OUTLINE_OUT = 5;

  /// <summary>
  /// Per-frame state of the scene. play consumes script characters, and wait blinks the cursor
  /// until NextPage is called. fadein and fadeout run the black overlay, and attack, allAttack,
  /// specialAttack and damage run battle animations that end by switching back to play. pause has
  /// no per-frame work.
  /// </summary>
  public enum Mode {
    play,
    pause,
    wait,
    fadein,
    fadeout,
    attack,
    allAttack,
    specialAttack,
    damage,
    chapterEffect
  }

  private Mode mode = Mode.play;
  /// <summary>
  /// Frames since the last SetMode. Every mode uses count == 0 to run its one-time set-up. It is
  /// incremented once per Update, not once per loop pass.
  /// </summary>
  private int count = 0;

  private MainManager mm;
  private ResourceSprite rs;

  /// <summary>
  /// Prologue scripts, one list per chapter, one string per page. Tokens: {nName} sets the name
  /// plate, {f0}–{f3} hide the fade, show black, fade in or fade out, {tNN} pauses NN tenths of a
  /// second, {qN} shows the chapter title, {rN} and {uN} play music and sound (empty stops), {v}
  /// goes on without waiting at page end, {mXY} toggles the bars, {a…} and {d…} are attacks, {bXN}
  /// starts a scene move, {sN} opens the share panel, {c} shows the rest centred, and {pName} shows
  /// a picture.
  /// </summary>
  private List< string >[] scenarioPrologueList = new List< string >[] {
    new List< string >() {
      "{t05}{q0}{f2}{u2}",
      "{t05}{f1}{q}{bo" + OUTLINE_IMAGE + "}{n}{f2}{r8}{v}",
      "{n}{bo" + OUTLINE_TEXT_1 + "}",
      "{n}{bo" + OUTLINE_TEXT_2 + "}",
      "{n}{bo" + OUTLINE_COVER + "}",
      "{n}{f1}{bo" + OUTLINE_OUT + "}{v}",
      "{n}{r}{f2}{r3}{v}",
      "{nイグニス}今日のモンスター討伐も楽勝だったな～",
      "{nクラウド}敵を甘く見過ぎるのはお前の\n悪いクセだぞ。今日もトドメを刺す時に\n油断したせいで、僕が助けなかったら\n危なかったじゃないか？",
      "{nイグニス}そうだっけ？\nまあ、クラウドを信頼しているから\nリラックスして戦えるんだけどな。",
      "{nクラウド}お前なあ・・・",
      "{nイグニス}{bs" + CHAPTER0_FAIRY_APPEAR + "}おい、あれを見ろ！\n妖精がモンスターに襲われているぞ！",
      "{nクラウド}妖精がなんでこんな場所に？",
      "{nイグニス}そんなことより早く助けにいくぞ！",
      "{nイグニス}その妖精から離れろ！\nオレたちが相手だ！{bs" + CHAPTER0_FAIRY_UE_IDO + "}",
      "{n}{r5}{m11}{a0[c0,d127,u8]}{a0[c1,d208,u8]}{v}",
      "{n}{m10}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}{u23}{v}",
      "{n}{bs" + CHAPTER0_FAIRY_HIDARI_IDO + "}{v}",
      "{nクラウド}おケガはありませんか？",
      "{nシャルル}助けてくれてありがとう。\n私は妖精のシャルル。\nあなた達は？",
      "{nイグニス}金髪のオレはイグニス、\nこっちの青い髪はクラウド。\nここいらでモンスター討伐の\n賞金稼ぎをしている戦士だ。",
      "{nクラウド}妖精がカサラゴ国の、しかも\nこんな森にいるなんて珍しいですけど\n何かあったんですか？",
      "{nシャルル}・・・・・・",
      "{nシャルル}お願いです。\n私に力を貸してください！",
      "{nイグニス}急にどうしたんだ？",
      "{nシャルル}私達の住む妖精の森に\n大魔導師ハドラスが\nモンスターを率いて攻め込んできて\n妖精の王女様がさらわれてしまったの。",
      "{nシャルル}王女様を追いかけてここまで来たけど\n待ち伏せしていたモンスターに\n襲われているときにあなた達が\n助けてくれました。",
      "{nシャルル}だけど、私だけの力では\nハドラスだけでなく手下の四天王も倒せない。\nだから、あなた達の力で王女様を\n助けてください！",
      "{nクラウド}僕らは賞金稼ぎですから、\n報奨金次第では協力してもいいですよ。",
      "{nシャルル}私達妖精は人間のお金を持たないので\n報奨金なんてものは・・・",
      "{nクラウド}それでは、見ず知らずの妖精の王女を\n助けることに協力はできませんね。",
      "{nイグニス}そんなの関係ないだろ！\n困っている人がいたら助ける、\n戦士なら当たり前だろ！",
      "{nイグニス}お前が行かなくてもオレは戦うぜ！",
      "{nシャルル}ありがとうございます！",
      "{nクラウド}しょうがないですねー\n僕も一緒に戦いますよ。",
      "{nクラウド}ただし、イグニスはすぐ油断するから\n今から戦いをおさらいしてもらいますよ。",
      "{nはじめに}{bt" + TUTORIAL_PAGE_1 + "}設定の「マニュアル」から、いつでも\n読み返せるので、長い文章を読むのが\n面倒な者は読み飛ばすがよいだろう。\n[1/18]",
      "{nイグニス}説明は以上です。",
      "{nシャルル}それでは、出発しましょう。",
      "{n}{f3}",
    },
    new List< string >() {
      "{t05}{q1}{f2}{u2}",
      "{t05}{f1}{q}{n}{f2}{r3}{v}",
      "{nイグニス}なんで、大魔導師ハドラスは\n妖精の王女様を連れ去ったんだ？",
      "{nシャルル}それはわからないわ。",
      "{nシャルル}抵抗して激しい戦いになったけど\nハドラスは「妖精の王女は傷つけるな」\nって命令していたし、最初から\n連れ去ることが目的だと思う。",
      "{nクラウド}うーん、\n確かに理由はわからないな・・・",
      "{nシャルル}王女様を一刻も早く救出しなくちゃ！",
      "{n}{f3}",
    },
    new List< string >() {
      "{t05}{q2}{f2}{u2}",
      "{t05}{f1}{q}{n}{f2}{r3}{v}",
      "{nイグニス}妖精の王女様って何をするの？",
      "{nシャルル}争いのない住みやすい環境にしたり、\n外敵からの侵入を防いだりして、\n妖精の森を統治しているの。",
      "{nクラウド}外敵から守れる力があるはずなのに\nどうしてさらわれたんですか？",
      "{nシャルル}それは・・・",
      "{nシャルル}王女様を守るためにみんなで必死に\n抵抗していたけど、業を煮やした\nハドラスが私を人質にして、\n投降しないと殺すと王女様に言ったの。",
      "{nシャルル}それで、王女様は私の命を守るため\nおとなしく奴らに捕まったの。",
      "{nイグニス}なんて卑怯な！\nそんな奴らはオレたちがぶっ倒して\n王女様を絶対に取り戻すぞ！",
      "{nクラウド}そうだな、先を急ごう。",
      "{nシャルル}ありがとう、イグニス、クラウド。",
      "{n}{f3}",
    },
    new List< string >() {
      "{t05}{q3}{f2}{u2}",
      "{t05}{f1}{q}{n}{f2}{r3}{v}",
      "{nイグニス}妖精の王女様ってどんな人なんだ？",
      "{nシャルル}王女様は頭が良くて、\n並外れた魔力を持っていて\nみんなから尊敬されているわ。",
      "{nクラウド}噂では、妖精でありながら、\n人間と同じ大きさで\n誰もが息をのむほど\n清楚で美しいと聞きます。",
      "{nクラウド}そのような美しい妖精に\nお目にかかりたいものです。",
      "{nシャルル}ふん、私はどうせ美しくないですよ！",
      "{nイグニス}おい、怒るなよ。\nオレも美人に会えるの\n楽しみにしてるけどさ～",
      "{nシャルル}ムカー！\nもう知らない！",
      "{nクラウド}やれやれ、怒りっぽい妖精だな・・・",
      "{n}{f3}",
    },
    new List< string >() {
      "{t05}{q4}{f2}{u2}",
      "{t05}{f1}{q}{n}{f2}{r3}{v}",
      "{nイグニス}魔王ってそんなに強いやつなの？",
      "{nシャルル}王女様から聞いた話では\n勇者が現れるまでは\n強大な魔力と強さで世界を\nあっという間に支配したらしいわ。",
      "{nクラウド}でも、一人の勇者に倒されのでしたら\nそこまでの強さではないのでは？",
      "{nシャルル}いえ、魔王があまりにも強すぎたため、\n勇者は命と引き換えに究極の魔法を使い、\nかろうじて倒したと言われています。",
      "{nイグニス}剣で倒せないとなると\nオレたちだとキツそうだし、\n命と引換えに戦うなんておそろしい・・・",
      "{nイグニス}王女様を救うのはもちろんだけど、\n魔王の復活は絶対に阻止しなくては！",
      "{nクラウド}さすがのお前でも\n命をかけるとなると\n楽観的にはいられないんだな。",
      "{nシャルル}王女様も待ってるはずだから\n早く助けに行きましょう！",
      "{n}{f3}",
    },
  };
  /// <summary>
  /// Epilogue scripts, one per chapter; each one ends on a page whose {sN} opens the share panel
  /// with N equal to the chapter. A battle page uses {m11} to show the bars, {a0[cP,dN,uS]} for
  /// hero P dealing N damage with sound S, and {d[cP,dN,uS]…} for enemy hits. For example, chapter
  /// 0's first two a0 tokens deal 91 + 453 = 544 of the enemy's 1000 hit points.
  /// </summary>
  private List< string >[] scenarioEpilogueList = new List< string >[] {
    new List< string >() {
      "{t05}{f1}{q}{n}{f2}{r4}{v}",
      "{nシャルル}あなたはハドラスの四天王ね？\n王女様はどこ？",
      "{nレッドデーモン}いかにも。\n俺は四天王レッドデーモン。\nお前がチョロチョロとしつこく\n追ってきている妖精だな。",
      "{nレッドデーモン}俺を倒せたら教えてやってもいいぞ。\nまあ、無理だけどな。",
      "{nイグニス}その話、本当だろうな？\nそれではいくぜ！",
      "{n}{r5}{m11}{a0[c0,d91,u8]}{a0[c1,d453,u8]}{d[c0,d214,u16][c1,d224,u16]}{v}",
      "{nイグニス}なんで、オレの攻撃は効かずに\nクラウドの攻撃はよく効くんだ？",
      "{nクラウド}そんな初歩的なことに\n気づいていないのかお前は・・・",
      "{nクラウド}理由は属性の相性だよ。\nお前は火属性、オレは水属性\nそして、敵は火属性。",
      "{nクラウド}だから、僕の水属性の効果が\n増幅されて大ダメージを与えているんだ。",
      "{nイグニス}そうだったのか！\nこれでまた賢くなって強くなれるな～",
      "{n}{r5}{m11}{a0[c0,d87,u8]}{a0[c1,d462,u8]}{v}",
      "{nレッドデーモン}ぐほっ・・・\nまさか俺が人間ごときに負けるとは。",
      "{nクラウド}あなたを倒しましたので\n約束通り、妖精の王女の行方を\n教えてください。",
      "{nレッドデーモン}・・・いいだろう。\nハドラス様は妖精の王女を連れて\n占領したリュージュ国の城に\n向かっている。",
      "{nレッドデーモン}妖精の王女を助けたければ、\nそこへ向かうがいい。\nだが、追っても無駄だ。\n残りの四天王が待ち構えているからな。",
      "{nレッドデーモン}教えてやるのはここまでだ。\nぐはっ・・・{m10}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}",
      "{nイグニス}リュージュ国の城って\nどこにあるんだ？",
      "{nシャルル}ここから北方向だけど結構遠いわね。\n早く追いかけましょう。",
      "{n}{r}{c}\n第２章へ続く",
      "{n}{r}{f3}{q0}{f2}{t05}{s0}{u3}",
    },
    new List< string >() {
      "{t05}{f1}{q}{n}{f2}{r4}{v}",
      "{nシャルル}あなたはハドラスの四天王ね？",
      "{nブルードラゴン}よくわかったな。\nここまで来たということは\nレッドデーモンを倒したということか。",
      "{nイグニス}楽勝だったぜ！\n四天王もたいしたことないんだな。",
      "{nブルードラゴン}ふっ、\nヤツは四天王最弱。\n人間にやられるとは\nハドラス四天王の面汚しだな。",
      "{nブルードラゴン}この私が相手で・・・",
      "{nシャルル}そんなことより\n王女様は何の目的のために\n連れ去ったのよ！",
      "{nブルードラゴン}ふっ、\n人の話を最後まで聞かないヤツだな・・・",
      "{nブルードラゴン}まあいい。\nわたしを倒したら教えてやってもいいぞ。\n不可能なことだがな。",
      "{nイグニス}よし、早速ぶっ倒すぜ！",
      "{n}{r5}{m11}{a0[c0,d423,u8]}{a0[c1,d91,u8]}{d[c0,d227,u16][c1,d227,u16]}{v}",
      "{nブルードラゴン}今度はオレの攻撃はよく効くけど\nクラウドの攻撃はあまり効いてないな。",
      "{nクラウド}属性のあるモンスターなんですから\nそれは仕方ないです。\nイグニス、頼みますよ。",
      "{nイグニス}おう、まかせろ！",
      "{n}{r5}{m11}{a0[c0,d412,u8]}{a0[c1,d95,u8]}{v}",
      "{nブルードラゴン}ぐへっ・・・\nわたしが負けるとは。",
      "{nクラウド}あなたを倒しましたので\n約束通り、妖精の王女を\n連れ去った理由を教えてください。",
      "{nブルードラゴン}・・・いいだろう。\nハドラス様が妖精の王女を\n連れ去ったのは、その「生き血」が\n必要だったからだ。",
      "{nブルードラゴン}教えてやるのはここまでだ、\nぐはっ・・・{m10}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}",
      "{nシャルル}なんてことを！",
      "{nクラウド}しかし、生き血をどうするのでしょう？\n何か嫌な予感がします。",
      "{nシャルル}早く追いかけましょう！",
      "{n}{r}{c}\n第３章へ続く",
      "{n}{r}{f3}{q1}{f2}{t05}{s1}{u3}",
    },
    new List< string >() {
      "{t05}{f1}{q}{n}{f2}{r4}{v}",
      "{nシャルル}あなたはハドラスの四天王ね？",
      "{nグリフォン}レッドデーモンとブルードラゴンを\n倒したようだが、\nやつらは四天王の最弱コンビ。\n俺様に言わせたらザコモンスターだ。",
      "{nイグニス}本当かな～\n四天王のレベルって低いんじゃない？\n瞬殺してやるぜ！",
      "{nクラウド}おい、相手の実力もわからないのに\n甘く見過ぎだぞ！",
      "{nシャルル}そんなことより\n王女様の生き血は何に使うの？",
      "{nグリフォン}ほう、そこまで知っているのか。\nいいだろう。\n俺様を倒したら教えてやってもいい。\n・・・無理な話だがな。",
      "{nイグニス}よし、いくぜ！",
      "{n}{r5}{m11}{a0[c0,d262,u8]}{a0[c1,d249,u8]}{d[c0,d213,u16][c1,d224,u16]}{a0[c0,d245,u08]}{a0[c1,d256,u8]}{v}",
      "{n}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}{u23}{v}",
      "{nイグニス}やっぱり楽勝だったな。",
      "{nクラウド}・・・そうだな。",
      "{n}{t10}{bs" + CHAPTER2_ENEMY_HUKKATU + "}{u1}{v}",
      "{nイグニス}倒したはずなのに\nどうなっているんだ！？",
      "{nグリフォン}俺様には不死身の自己再生能力がある。\n貴様らにいくら攻撃されても\n何度でも再生できるのだ。",
      "{nクラウド}なんだと！\nでは、これはどうだ！",
      "{n}{r5}{m11}{a0[c0,d253,u8]}{a0[c1,d249,u8]}{d[c0,d254,u16][c1,d241,u16]}{a0[c0,d246,u08]}{a0[c1,d267,u8]}{v}",
      "{n}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}{u23}{v}",
      "{nイグニス}これなら倒しただろう？",
      "{n}{t10}{bs" + CHAPTER2_ENEMY_HUKKATU + "}{u1}{v}",
      "{nグリフォン}ふっ、ムダなことを。\n貴様らの体力はほとんど残っておるまい。",
      "{nクラウド}くっ、ここまでか・・・",
      "{nシャルル}諦めるのはまだ早いわ！",
      "{nシャルル}自己再生能力はコアと呼ばれる\n玉みたいなものが関係しているはず。\nそれを探して破壊するのよ！",
      "{nグリフォン}（チッ、少しは賢いやつがいるらしい。\nだが、コアを見つけられなければ\nどうということはない。）",
      "{nクラウド}{bc" + CHAPTER_COMMON_PLAYER_NO_DYING + "}グリフォンは合成獣だ。\nそうなると、ワシの上半身と\nライオンの下半身の繋ぎ目部分が\nあやしいな。",
      "{nイグニス}さすがクラウド。\nそこを重点的に攻撃するぜ！",
      "{n}{r5}{m11}{a0[c0,d539,u8]}{a0[c1,d525,u8]}{v}",
      "{n}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}{u23}{v}",
      "{n}{bs" + CHAPTER2_CORE_ARAWARERU + "}{v}",
      "{nイグニス}おっ、コアらしい玉が出てきた！\n自己再生する前に破壊するぞ！",
      "{nクラウド}そこだ！",
      "{n}{r5}{m11}{a0[c0,d,u8]}{v}",
      "{n}{bs" + CHAPTER2_CORE_EXPLOSION + "}{v}",
      "{n}{a1[d4581,u23]}{v}",
      "{nグリフォン}うぐぅ・・・\n不死身の俺様がやられるとは。",
      "{nクラウド}さあ、王女様の生き血を\n何に使うか教えてください。",
      "{nグリフォン}・・・そうだったな。",
      "{nグリフォン}妖精の王女の生き血は\nハドラス様が使おうとしている\n禁呪魔法の素材として必要なのだ。",
      "{nグリフォン}ハドラス様は、その禁呪魔法で\n100年前に死んだ魔王様を復活させようと\n・・・ぐはっ！{m10}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}",
      "{nクラウド}力尽きたか。",
      "{nシャルル}王女様は禁呪魔法の生け贄！？\nそれに、100年前に倒された魔王を\n再び復活させようだなんて！",
      "{nクラウド}たしか、魔王は勇者に倒されて\n死んだはずですけど\n完全には消滅していなかったと\nいうことですか。",
      "{nイグニス}もし復活したら、\nオレたち２人で倒してやろうぜ！",
      "{nクラウド}お前はいつも気楽でいいな～",
      "{nシャルル}さあ、早く追いかけましょう！",
      "{n}{r}{c}\n第４章へ続く",
      "{n}{r}{f3}{q2}{f2}{t05}{s2}{u3}",
    },
    new List< string >() {
      "{t05}{f1}{q}{n}{f2}{r4}{v}",
      "{nシャルル}あなたはハドラスの四天王ね？",
      "{nケルベロス}ここまで追ってきたことは褒めてやろう。\nだが、今まで倒したやつらは\n四天王最弱トリオの面汚しだ。",
      "{nシャルル}そんなことより\n死んだ魔王を復活させてどうするの？\nどうせすぐに倒されるに決まってるわ！",
      "{nケルベロス}魔王様がおらずとも、\nハドラス様と私がいれば\n世界を支配できるであろう。",
      "{nケルベロス}だが、ハドラス様は\n魔王様の世界を絶望の闇で覆える\n圧倒的な力で支配したいと考えているのだ。",
      "{nケルベロス}それに、魔王様を倒した憎き勇者は\nこの時代にはもうおるまい。",
      "{nイグニス}あの勇者はいなくても、\nオレたち２人がいる時代を選んだのは\n運がなかったな！",
      "{nクラウド}また相手の実力もわからないのに\n大きいことを言う・・・",
      "{nケルベロス}ふははは、笑わせてくれる。\nでは、試してやる！",
      "{n}{r5}{m11}{a0[c0,d120,u8]}{a0[c1,d109,u8]}{d[c0,d113,u16][c1,d108,u16]}{a0[c0,d113,u8]}{a0[c1,d112,u8]}{d[c0,d106,u16][c1,d120,u16]}{v}",
      "{nケルベロス}なかなかやるな。\nだが、これはどうかな。",
      "{nケルベロス}「ハーデスゲート！」{bs" + CHAPTER3_ENEMY_BARRIER + "}",
      "{nクラウド}バリア？",
      "{nイグニス}そんなの関係ねえ！\nバリアごと叩き斬ってやる！",
      "{n}{r5}{m11}{a0[c0,d0,u18]}{a0[c1,d0,u18]}{d[c0,d110,u16][c1,d105,u16]}{a0[c0,d0,u18]}{a0[c1,d0,u18]}{d[c0,d106,u16][c1,d127,u16]}{bc" + CHAPTER_COMMON_BRAVE_PINCH + "}{v}",
      "{nケルベロス}お前たちの攻撃は\n痛くもかゆくもないぞ！\nぶはははは。",
      "{nケルベロス}ハーデスゲートは\n火属性と水属性の\nどちらも性質も兼ね備えた\n最強のバリアだからな。",
      "{nイグニス}オレたちの攻撃が全く効ていない？",
      "{nクラウド}ダメージを与えられる気がしない・・・",
      "{nクラウド}結局、僕らは狭い世界で強いと\n勘違いしていた愚か者だったのか。",
      "{nシャルル}まだ諦めないで！",
      "{nシャルル}あなた達は私の知っている戦士の中で\n一番強い戦士なんだから、自分を信じて！\n２人の力を合わせれば絶対に勝てるわ！",
      "{nクラウド}２人の力を合わせる？\n・・・そうか、わかったぞ！{bc" + CHAPTER_COMMON_PLAYER_NO_DYING + "}",
      "{nイグニス}どうした？\n何がわかったんだ？",
      "{nクラウド}あのバリアは、僕らが攻撃する瞬間に\n属性が変化して無効化しているはず。\nそれなら、２つの属性を同時に\n攻撃したらどうなると思います？",
      "{nイグニス}そうか！\n２つの属性は同時に無効化できない。\nそれなら、２人の息をあわせて\n同時に攻撃するぜ！",
      "{n}{r5}{m11}{a2[d6423,u8]}{v}",
      "{nシャルル}すごい！\nやればできるじゃない！",
      "{nケルベロス}ごふっ・・・\nハーデスゲートを打ち砕くとは。",
      "{nケルベロス}妖精の王女はハドラス様に\n連れられて移動しているから\nこのまま北に向かって進めば\nいずれ追いつけるであろう。",
      "{nケルベロス}だが、ハドラス様は魔王様に\n匹敵するほどの強さを持っているから\n私のようにはいかんぞ。\nがふっ・・・{m10}{bs" + CHAPTER3_ENEMY_NO_BARRIER + "}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}",
      "{nイグニス}シャルルの声援と\nクラウドの頭脳のおかげで\n勝つことができたな。",
      "{nシャルル}みんなの勝利だよ！\nさあ、王女様はもうすぐだから、\n早く追いかけましょう！",
      "{n}{r}{c}\n第５章へ続く",
      "{n}{r}{f3}{q3}{f2}{t05}{s3}{u3}",
    },
    new List< string >() {
      "{t05}{f1}{q}{n}{f2}{r4}{v}",
      "{nシャルル}王女様、ご無事ですか？",
      "{n妖精の王女}シャルル！\n私のことを助けにきてくれたんですね。",
      "{nハドラス}あのときの妖精ではないか？",
      "{nシャルル}２人の最強戦士がいるんだから\nお前を倒して、王女様を返してもらうわ！",
      "{nイグニス}さあ覚悟しろ！",
      "{nクラウド}魔王復活など、させやしない！",
      "{nハドラス}そんなことまで知っているのか・・・\n身の程知らずの人間どもめ。\n私に歯向かったことを後悔させてやる！",
      "{n}{r5}{m11}{a0[c0,d40,u8]}{a0[c1,d36,u8]}{d[c0,d232,u16][c1,d246,u16]}{a0[c0,d35,u8]}{a0[c1,d44,u8]}{d[c0,d231,u16][c1,d208,u16]}{bc" + CHAPTER_COMMON_BRAVE_PINCH + "}{v}",
      "{nハドラス}どうした？\n本気を出して攻撃してもいいんだぞ？",
      "{nイグニス}あの必殺技をやるぞ！",
      "{nクラウド}おう！",
      "{n}{r5}{m11}{a2[d70,u8]}{v}",
      "{nハドラス}・・・必殺技とやらはまだかな？\nくはははは。",
      "{nイグニス}オレたちの必殺技が効かないなんて・・・",
      "{nクラウド}くっ・・・",
      "{nクラウド}シャルル！\n僕らが時間稼ぎするから\n隙をついて、王女様と逃げるんだ！",
      "{nハドラス}あまりに弱すぎて飽きちゃったし、\nもう息の根を止めるとするか。",
      "{nシャルル}待ちなさい！\n２人にはこれ以上、手は出させない！",
      "{nハドラス}お前ごとき、小さい妖精に\n何ができるというのだ？",
      "{nシャルル}王女様、申し訳ありません。\n実は、王女様の書物庫から\nある魔法の書を盗み見てしまいました。\nそれを使えば、なんとかできるはずです。",
      "{n妖精の王女}まさか、禁呪の魔法を？\nでも、その魔法を使うには\n命を引き換えにしなくてはならないのよ！",
      "{nクラウド}なんだって！",
      "{nハドラス}命と引き換えにする禁呪の魔法？\nまさか、あの魔法では！？",
      "{nシャルル}これであなたの野望は終わりよ！",
      "{nシャルル}「メテオ」{bs" + CHAPTER4_METEO_ARAWARERU + "}{v}",
      "{n}{bs" + CHAPTER4_METEO_TIKAZUKU + "}{v}",
      "{n}{bs" + CHAPTER4_METEO_EXPLOSION + "}{v}",
      "{n}{a1[d99999,u16]}",
      "{nハドラス}ぐぎゃーーーーー\n魔王様復活の野望が・・・{m10}{bc" + CHAPTER_COMMON_ENEMY_DEFEAT + "}",
      "{n}{m00}{bs" + CHAPTER4_WINDOW_MODORU + "}{v}",
      "{nシャルル}はあはあはあ・・・\nハドラスを倒せてよかった・・・\nがくっ・・・{bs" + CHAPTER4_FAIRY_DYE + "}",
      "{n}{bs" + CHAPTER4_ALL_TIKAZUKU + "}",
      "{nイグニス}おい、しっかりしろ！",
      "{nクラウド}シャルル！",
      "{n妖精の王女}禁呪の魔法を使ってしまったので\n妖精シャルルの命は消えて\nもうこの世にはありません・・・",
      "{nクラウド}ばかやろー！",
      "{n}{bs" + CHAPTER4_FAIRY_HUKKATU + "}{v}",
      "{nシャルル}{r7}なんだって！\n私のどこがバカなのよ！",
      "{nシャルル}あれ？\n私、死んでない？",
      "{nイグニス}それに、なんか\n身体が大きくなってない？",
      "{nクラウド}・・・・・・・",
      "{n妖精の王女}{bs" + CHAPTER4_FAIRY_HIDARI + "}あの魔法は人間が作った禁呪の魔法です。\nですから、妖精が使ってしまうと\n妖精としては死に、\n人間として生まれ変わるのです。",
      "{nイグニス}そうだったのか～\n生きててよかったよ。\nなあ、クラウド？",
      "{nクラウド}・・・・心配させやがって。",
      "{nイグニス}あれ、泣いてる？",
      "{nクラウド}泣いてなんかねえ！",
      "{nシャルル}{bs" + CHAPTER4_FAIRY_MIGI + "}私がいないと寂しいんだな～\nしょうがないやつだな。",
      "{nシャルル}人間になったから\n妖精の森にはもう帰れないし、\n行くところもないから\nあなた達と一緒にいてあげるよ。",
      "{nクラウド}・・・まあ、いいけど。",
      "{n妖精の王女}シャルルのことを\nよろしくお願いしますね。",
      "{nイグニス}素直に喜べ！",
      "{nクラウド}うるさい！\nお前こそ王女様に一目惚れしたから\n仲良くなりたいって\n言ってたじゃないか！",
      "{nイグニス}そんなこと本人の前で言うなよ！\nばかやろーが！",
      "{nシャルル}まだまだお子様だね～",
      "{nイグニス＆クラウド}人間として生まれたてのお前が言うな！",
      "{n}{r}{f3}{q4}{f2}{t05}{s4}{u3}",
    },
  };
  /// <summary>
  /// Closing pages that Start splices into chapter 4's epilogue just before its final share page,
  /// and only when the round is 0.
  /// </summary>
  private List< string > scenarioLastList = new List< string >() {
    "{n}こうして、大魔導師ハドラスの\n魔王復活の野望を砕き、\n２人の戦士が生きた時代から\n数百年は世界の平和が続いたのであった。",
    "{n}{c}フェアリーブラッド\n[終わり]",
    "{n}ストーリーは完結しましたが、\n２周目以降もプレイできますので\n宝箱のコンプリートを目指してください。",
  };
  /// <summary>
  /// Manual pages. Each {btN} switches the tutorial arrows for that page, and {c} shows the rest of
  /// the page centred at once. Start either plays this list on its own in manual mode or, on the
  /// first proStory run, splices its middle pages into chapter 0's prologue; both paths change this
  /// list in place.
  /// </summary>
  private List< string > scenarioTutorialList = new List< string >() {
    "{nマニュアル}{bt" + TUTORIAL_PAGE_1 + "}{c}カサラゴ国\n\n～賞金稼ぎの冒険マニュアル～\n[1/18]",
    "{n何をするゲーム？}{bt" + TUTORIAL_PAGE_2 + "}画面の奥から出現するモンスターを看板の指示通りに仕分ける放置系のフリックゲーム。\n[2/18]",
    "{nどんな操作？}地面は操作しなくても自動で\n動いているが、速度がゆっくりなので\nなかなかモンスターは出現しない。\n[3/18]",
    "{nどんな操作？}{bt" + TUTORIAL_PAGE_4 + "}地面の中心を下方向へ小刻みに何度も\nフリック（画面をさっとはじく）する\nと加速させて早く動かすことができる。\n[4/18]",
    "{nどんな操作？}しばらくすると速度が落ちるので\n再びフリックすると速度を上げられる。\n次に・・・\n[5/18]",
    "{nどんな操作？}{bt" + TUTORIAL_PAGE_6 + "}モンスターが出現したら、看板の仕分け\nルールに合わせて左右方向のどちらかに\nフリックすると仕分けすることができる。\n[6/18]",
    "{n仕分けルール}{bt" + TUTORIAL_PAGE_7 + "}モンスターは「火属性と水属性：２種類」\n「シルエット：１７種類」の違いがあり、看板の絵によって指定されている。\n[7/18]",
    "{n仕分けルール}仕分けルールは、基本的に「火属性と水属性」だけだが、フィーバータイムになると変わるので注意。\n[8/18]",
    "{nゴールド}{bt" + TUTORIAL_PAGE_9 + "}正しく仕分けるとゴールドが獲得できる。\n連続で仕分け成功すると「コンボ」に\nなり、獲得できるゴールドがアップする。\n[9/18]",
    "{n魔法陣の仕分け}{bt" + TUTORIAL_PAGE_10 + "}仕分けなかったモンスターは下にある\n「魔法陣」に入り、スワイプ（画面をなぞる）だけで自動で仕分けができる。\n[10/18]",
    "{n魔法陣の仕分け}ただし、魔法陣からの仕分けはゴールドは\n獲得できるがコンボ対象外で、魔法陣が満杯に\nなると移動は非常停止する。\n[11/18]",
    "{nクリアするには？}{bt" + TUTORIAL_PAGE_12 + "}各章ごとに、ボスが出現するまでの距離\nが決まっており、「０km」になるまで\n移動すると章クリア。\n[12/18]",
    "{nステータスアップ}{bt" + TUTORIAL_PAGE_13 + "}「ステータスアップ」すると\n移動時の基本性能をアップできる。ゴールドは消費するが効率がアップする。\n[13/18]",
    "{nフィーバー}{bt" + TUTORIAL_PAGE_14 + "}シェアや動画閲覧するとフィーバーになり\n一定時間、モンスターが大量出現する。\n仕分けに集中してコンボを狙うとよい。\n[14/18]",
    "{n宝箱}{bt" + TUTORIAL_PAGE_15 + "}たまに出現する「宝箱」は\nタップすると開けることができる。\n全て集めてコンプリートを目指すのだ。\n[15/18]",
    "{n最後に}{bt" + TUTORIAL_PAGE_0 + "}放置系なのに忙しいと感じているかも\nしれなが、遊び方は「アクション重視」\nと「放置重視」の好きな方を選ぶとよい。\n[16/18]",
    "{nアクション重視}腕が疲れても、黙々とストイックに\n地面をひたすらフリック！\nステータスは「体力」「スタミナ」優先\n[17/18]",
    "{n放置重視}仕分けたらアプリ終了して一定時間放置\nし、溜まった頃に仕分けしてまた放置。\nステータスは「魔力」「体力」を優先に。\n[18/18]",
    "{n}{c}サウンド協力\n\n(C)PANICPUMPKIN\n(C)SKIPMORE",
  };
  /// <summary>
  /// The two scrolling texts of the opening crawl. OUTLINE_TEXT_1 and OUTLINE_TEXT_2 load entries 0
  /// and 1 into the two outline text objects.
  /// </summary>
  private List< string > scenarioOutlineList = new List< string >() {
    "はるか昔、突如現れた魔王によって\n\n世界は暗黒に覆われ、\n\n滅亡の危機に陥っていた。\n\n\nそんなとき、一人の勇者が現れ、\n\n激闘の末に魔王を倒し、\n\n再び世界に光が戻った。\n\n\nそれから100年・・・\n\n\n",
    "世界地図の南に位置するカサラゴ国に\n\n２人の若い戦士が住んでいる。\n\n\n熱血の戦士 イグニス\n\n冷徹の戦士 クラウド\n\n\n２人は幼い頃から互いに鍛錬を重ね、\n\n今ではカサラゴ国の戦士の\n\n誰よりも強く成長し、\n\nモンスター討伐を得意とする賞金稼ぎとして\n\n自由きままな生活をしている。\n\n\n今日もモンスター討伐の依頼を\n\n難なくこなし、帰路についていた。\n\n\n",
  };

  /// <summary>
  /// The page list actually played. Start assigns it to one of the lists above, so it is the same
  /// list object, not a copy, and the insertions Start makes change that list.
  /// </summary>
  private List< string > scenarioList;

  /// <summary>
  /// Set through Init and read only in Start. chapter indexes the script arrays and selects the
  /// chapter-specific moves, sprites and effect objects.
  /// </summary>
  private int chapter = 0;
  private bool epilogue = false;
  /// <summary>
  /// Set by InitSettingManual; it makes Start play the manual list instead of a story script.
  /// </summary>
  private bool manual = false;
  /// <summary>
  /// True only for chapter 0's prologue. It lets a fast-forward request end a running outline
  /// scroll.
  /// </summary>
  private bool isOutline = false;

  /// <summary>
  /// Index of the current page in scenarioList; PlayScenario does not reset it.
  /// </summary>
  private int scenarioPage = 0;
  /// <summary>
  /// Position of the next character to read in the current page. PlayScenario resets it to 0, and
  /// token handlers move it past their fields.
  /// </summary>
  private int scenarioIndex = 0;

  /// <summary>
  /// Seconds left of a {tNN} pause. Play mode reads no characters while it is above zero.
  /// </summary>
  private float stopTime = 0;
  
  private GameObject frame;
  private GameObject plate;
  private GameObject pic;
  private GameObject fade;
  private GameObject cursor;
  private GameObject frameBack;
  private GameObject plateBack;
  private GameObject title;
  private GameObject share;
  private GameObject shareBack;
  private GameObject requestReview;
  private GameObject background;
  private GameObject character;
  private GameObject skip;
  private GameObject tutorial;
  private GameObject outline;

  /// <summary>
  /// Set once the review request has been shown, so the next EpiLastNext call advances instead of
  /// showing it again.
  /// </summary>
  private bool reviewFlag = false;
  private bool tutorialFlag = false;
  /// <summary>
  /// Fast-forward request from PlayAll. While it is set, Update keeps looping so the whole page is
  /// read in one frame; it is cleared when the page ends.
  /// </summary>
  private bool allFlag = false;

  /// <summary>
  /// Set by {v}. When the page's last character has been read, NextPage runs at once instead of
  /// entering wait mode.
  /// </summary>
  private bool nonStopFlag = false;
  
  /// <summary>
  /// Set when a fast-forward reaches the end of an outline page whose scroll is still running.
  /// ActionOutline clears it and snaps the scroll to its end.
  /// </summary>
  private bool outlineAllFlag = false;

  /// <summary>
  /// Progress of the end-of-epilogue flow, holding one of the EPI_MOVE values.
  /// </summary>
  private int epiMove = EPI_MOVE_NONE;

  /// <summary>
  /// Fields parsed from an {a…} token: the acting hero (0 or 1), the damage, and the sound index.
  /// The damage is −1 when the d field is empty, which in the attack modes means no damage and no
  /// number.
  /// </summary>
  public struct PlayerAttack {
    public int playerIndex;
    public int attackNum;
    public int soundIndex;
  }

  /// <summary>
  /// One bracket group of a {d[…][…]} token: the target hero, the damage and the sound index.
  /// Damage mode applies and plays every entry together.
  /// </summary>
  public struct EnemyAttack {
    public int playerIndex;
    public int attackNum;
    public int soundIndex;
  }

  /// <summary>
  /// Plain model of one hero. Update changes it, and SetText copies it onto the matching PlayerObj
  /// each frame. imageNum indexes that hero's sprite list; Update uses 0 and 1 for walking, 2 and 3
  /// for the attack poses and 4 for the pinch pose.
  /// </summary>
  public class Player {
    public Vector3 position;
    public Vector3 speed;

    public int hitpoint;
    public int maxHitpoint;
    /// <summary>
    /// Hit points shown by the bar. SetText moves this value toward hitpoint by 1.5 % of
    /// maxHitpoint per frame, so a hit drains the bar gradually instead of at once.
    /// </summary>
    public int barHitpoint;

    public int imageNum;
    /// <summary>
    /// Offset of the character image inside its object, 35 on x. StartJump restores it.
    /// </summary>
    public Vector3 imagePosition = new Vector3( 35.0f, 0.0f );
    public Vector3 imageSpeed = Vector3.zero;
    public Vector3 imageScale = Vector3.one;
    
    /// <summary>
    /// Per-digit state of the bouncing damage number for the five digit slots: the height, the
    /// vertical speed, and the frame at which each digit starts to move.
    /// </summary>
    public float[] numYList = new float[ 5 ];
    public float[] numVYList = new float[ 5 ];
    public float[] numDelayList = new float[ 5 ];
    
    public bool visible = true;
    /// <summary>
    /// While true, a hero at 100 hit points or fewer takes the pinch image after battle steps. The
    /// CHAPTER_COMMON_PLAYER_NO_DYING move clears it for both heroes, and nothing here sets it
    /// back.
    /// </summary>
    public bool isDying = true;

    /// <summary>
    /// Starts current, maximum and displayed hit points at the same value, so the bar begins full
    /// and SetText has nothing to animate.
    /// </summary>
    public void InitHitpoint( int hitpoint ) {
      this.hitpoint = hitpoint;
      this.maxHitpoint = hitpoint;
      this.barHitpoint = hitpoint;
    }

    /// <summary>
    /// Resets the image to its rest offset and gives it an upward speed of 10. ActionJump applies
    /// only the y part of that speed.
    /// </summary>
    public void StartJump() {
      imagePosition = new Vector3( 35.0f, 0.0f );
      imageSpeed = new Vector3( 35.0f, 10.0f, 0.0f );
    }

    /// <summary>
    /// Moves the image up by its speed and slows it by 1 on each call. From a start speed of 10,
    /// the height is back to 0 after the 21st call and goes negative on the 22nd, which clamps it
    /// to 0, stops it and returns false.
    /// </summary>
    public bool ActionJump() {
      imagePosition.y += imageSpeed.y;
      if ( imagePosition.y < 0.0f ) {
        imagePosition.y = 0.0f;
        imageSpeed.y = 0.0f;
        return false;
      }
      imageSpeed.y -= 1.0f;
      return true;
    }
    
    /// <summary>
    /// Resets all five digits to rest with speed 10, then staggers their start frames from the
    /// first shown digit. Delay 2 gives start frames 0, 0, 0, 5, 10, so digits 2 to 4 pop up 5
    /// frames apart. The caller hides the slots before delay, so their zero start frame is never
    /// seen.
    /// </summary>
    public void StartNum( int delay ) {
      for ( int i = 0; i < 5; i++ ) {
        numYList[ i ] = 0.0f;
        numVYList[ i ] = 10.0f;
        numDelayList[ i ] = 0.0f;
      }

      int kizami = 0;
      for ( int i = delay; i < 5; i++ ) {
        numDelayList[ i ] = kizami;
        kizami += 5;
      }
    }
    
    /// <summary>
    /// Steps every digit whose start frame has been reached: the height rises by the speed and the
    /// speed drops by 1. When the height goes below 0 it is clamped to 0, and a speed of magnitude
    /// 2 or more is reversed and halved, which gives a smaller bounce.
    /// </summary>
    public void ActionNum( int count ) {
      for ( int i = 0; i < 5; i++ ) {
        if ( count >= numDelayList[ i ] ) {
          numYList[ i ] += numVYList[ i ];
          if ( numYList[ i ] < 0.0f ) {
            numYList[ i ] = 0.0f;
            if ( Mathf.Abs( numVYList[ i ] ) < 2.0f ) {
              numYList[ i ] = 0.0f;
            }
            else {
              numVYList[ i ] *= -0.5f;
            }
          }
          else {
            numVYList[ i ] -= 1.0f;
          }
        }
      }
    }
  }
  
  /// <summary>
  /// Enemy model, shaped like Player but with no image number or dying flag. SetText copies it onto
  /// enemyObj and animates its bar both down and up; the bar rises after a revival restores
  /// hitpoint.
  /// </summary>
  public class Enemy {
    public Vector3 position;
    public Vector3 speed;

    public int hitpoint;
    public int maxHitpoint;
    public int barHitpoint;

    public Vector3 imagePosition = Vector3.zero;
    public Vector3 imageSpeed = Vector3.zero;
    public Vector3 imageScale = Vector3.one;
    
    public float[] numYList = new float[ 5 ];
    public float[] numVYList = new float[ 5 ];
    public float[] numDelayList = new float[ 5 ];
    
    public bool visible = true;

    public void InitHitpoint( int hitpoint ) {
      this.hitpoint = hitpoint;
      this.maxHitpoint = hitpoint;
      this.barHitpoint = hitpoint;
    }

    public void StartJump() {
      imagePosition = Vector3.zero;
      imageSpeed = new Vector3( 0.0f, 10.0f, 0.0f );
    }

    public bool ActionJump() {
      imagePosition.y += imageSpeed.y;
      if ( imagePosition.y < 0.0f ) {
        imagePosition.y = 0.0f;
        imageSpeed.y = 0.0f;
        return false;
      }
      imageSpeed.y -= 1.0f;
      return true;
    }
    
    /// <summary>
    /// Same stagger as Player.StartNum: for a value of 4581, which pads to 04581, delay is 1 and
    /// slots 1 to 4 start on frames 0, 5, 10 and 15.
    /// </summary>
    public void StartNum( int delay ) {
      for ( int i = 0; i < 5; i++ ) {
        numYList[ i ] = 0.0f;
        numVYList[ i ] = 10.0f;
        numDelayList[ i ] = 0.0f;
      }

      int kizami = 0;
      for ( int i = delay; i < 5; i++ ) {
        numDelayList[ i ] = kizami;
        kizami += 5;
      }
    }
    
    /// <summary>
    /// Same bounce as Player.ActionNum, except that a landing speed under 2 is set to 0 so the
    /// digit settles. From speed 10, a digit first lands on its 22nd step at speed −11 and rebounds
    /// upward at 5.5.
    /// </summary>
    public void ActionNum( int count ) {
      for ( int i = 0; i < 5; i++ ) {
        if ( count >= numDelayList[ i ] ) {
          numYList[ i ] += numVYList[ i ];
          if ( numYList[ i ] < 0.0f ) {
            numYList[ i ] = 0.0f;
            if ( Mathf.Abs( numVYList[ i ] ) < 2.0f ) {
              numVYList[ i ] = 0.0f;
            }
            else {
              numVYList[ i ] *= -0.5f;
            }
          }
          else {
            numVYList[ i ] -= 1.0f;
          }
        }
      }
    }
  }

  /// <summary>
  /// Fairy model. imageNum indexes the fairy sprite list, and while imageNum is 0 or 1 the end of
  /// Update flaps and bobs the fairy every frame.
  /// </summary>
  public class Fairy {
    public Vector3 position;
    public Vector3 speed;

    public Vector3 imagePosition = Vector3.zero;
    public Vector3 imageSpeed = Vector3.zero;
    public Vector3 imageScale = Vector3.one;
    public int imageNum;

    private float _rot = 0.0f;
    
    public bool visible = true;

    /// <summary>
    /// Advances the phase by 3 degrees per call and sets a vertical offset of sin(phase) × 20, so
    /// the fairy swings between +20 and −20 over a 120-call cycle.
    /// </summary>
    public void Fly() {
      _rot += 3.0f;
      imagePosition = new Vector3( 0.0f, Mathf.Sin( Mathf.Deg2Rad * _rot ) ) * 20.0f;
    }
  }
  
  /// <summary>
  /// Queen model. It stays hidden unless Start places it for chapter 4's epilogue.
  /// </summary>
  public class Queen {
    public Vector3 position;
    public Vector3 speed;

    public Vector3 imageScale = Vector3.one;
    public int imageNum;
    
    public bool visible = true;
  }

  /// <summary>
  /// Caches a hero's child objects by name and hides the number and bar until a battle token shows
  /// them. Each named child must exist, because FindChild returns null for a missing child and the
  /// .gameObject access then throws.
  /// </summary>
  public class PlayerObj {
    public GameObject obj;
    public GameObject chaObj;
    public GameObject numObj;
    public GameObject barObj;
    
    public PlayerObj( GameObject obj ) {
      this.obj = obj;
      chaObj = obj.transform.FindChild( "Character(Image)" ).gameObject;
      numObj = obj.transform.FindChild( "Num" ).gameObject;
      barObj = obj.transform.FindChild( "Bar" ).gameObject;
      numObj.SetActive( false );
      barObj.SetActive( false );
    }
  }

  /// <summary>
  /// Same caching for the enemy, plus the flash overlay (effObj, given the enemy's own sprite in
  /// Start) and the slash image (dmgObj). Both start hidden.
  /// </summary>
  public class EnemyObj {
    public GameObject obj;
    public GameObject chaObj;
    public GameObject effObj;
    public GameObject dmgObj;
    public GameObject numObj;
    public GameObject barObj;
    
    public EnemyObj( GameObject obj ) {
      this.obj = obj;
      chaObj = obj.transform.FindChild( "Character(Image)" ).gameObject;
      effObj = obj.transform.FindChild( "Eff(Image)" ).gameObject;
      dmgObj = obj.transform.FindChild( "Dmg(Image)" ).gameObject;
      numObj = obj.transform.FindChild( "Num" ).gameObject;
      barObj = obj.transform.FindChild( "Bar" ).gameObject;
      effObj.SetActive( false );
      dmgObj.SetActive( false );
      numObj.SetActive( false );
      barObj.SetActive( false );
    }
  }

  public class FairyObj {
    public GameObject obj;
    public GameObject chaObj;
    
    /// <summary>
    /// Caches the fairy's image child, whose sprite, offset and scale SetText updates.
    /// </summary>
    public FairyObj( GameObject obj ) {
      this.obj = obj;
      chaObj = obj.transform.FindChild( "Character(Image)" ).gameObject;
    }
  }
  
  public class QueenObj {
    public GameObject obj;
    public GameObject chaObj;
    
    /// <summary>
    /// Caches the queen's image child, whose sprite and scale SetText updates.
    /// </summary>
    public QueenObj( GameObject obj ) {
      this.obj = obj;
      chaObj = obj.transform.FindChild( "Character(Image)" ).gameObject;
    }
  }

  /// <summary>
  /// Plain models that Update changes. The matching *Obj wrappers below hold the UI objects that
  /// SetText writes to.
  /// </summary>
  private Player[] playerList;
  private Enemy enemy;
  private Fairy fairy;
  private Queen queen;

  private PlayerObj[] playerObjList;
  private EnemyObj enemyObj;
  private FairyObj fairyObj;
  private QueenObj queenObj;

  /// <summary>
  /// The last parsed {a…} token, read by all three attack modes.
  /// </summary>
  private PlayerAttack playerAttack;
  /// <summary>
  /// Entries of the last parsed {d…} token. A new list is built for every token.
  /// </summary>
  private List< EnemyAttack > enemyAttackList;

  /// <summary>
  /// Sub-step of the current battle mode and the frames spent in that sub-step. Each battle mode
  /// resets both on its first frame.
  /// </summary>
  private int pattern = 0;
  private int patternCount = 0;

  /// <summary>
  /// Frame counters for the parts of a battle step: walk frames, pose and flash frames, damage
  /// application, number animation, window shake and sound. −1 means idle and 0 means start this
  /// frame; sound goes negative again after playing so it fires only once per step.
  /// </summary>
  private int chaCount;
  private int effCount;
  private int attCount;
  private int numCount;
  private int shaCount;
  private int sndCount;
  
  /// <summary>
  /// The active scene move from a {b…} token: its kind (moveType), id (chapterMove), sub-step and
  /// frame count. It advances once per loop pass of Update whatever the Mode is, and a page that
  /// has finished waits until the move clears isChapterMove.
  /// </summary>
  private bool isChapterMove = false;
  private int chapterMove;
  private int chapterMovePattern;
  private int chapterMovePatternCount;
  private int moveType;
  
  /// <summary>
  /// Effect objects created in Start only for the epilogue chapter that uses them. ActionCore,
  /// ActionBarrier and ActionExplosion return false at once when their object is null, which ends
  /// the move.
  /// </summary>
  private GameObject core;
  private GameObject barrier;
  private GameObject meteo;
  private GameObject blow;
  private GameObject explosion;
  private GameObject zan;

  /// <summary>
  /// Outline panel parts. outlineTextIndex selects which of the two texts is scrolling into view.
  /// </summary>
  private GameObject outlineCoverChild;
  private GameObject[] outlineTextChildList;
  private int outlineTextIndex;

  /// <summary>
  /// Resting positions of the text window and its back, captured when a shake starts so ActionFrame
  /// can add offsets and later return them exactly.
  /// </summary>
  private Vector3 initFramePos;
  private Vector3 initFrameBackPos;

  /// <summary>
  /// Frame counter for the fairy's flap. It is separate from chaCount, which walks and moves reset.
  /// </summary>
  private int fairyChaCount;

  // Use this for initialization
  void Start () {

    // Everything below reads chapter, epilogue and manual, so Init or InitSettingManual must have
    // been called before this runs.
    mm = MainManager.Instance;
    rs = ResourceSprite.Instance;

    // Points the UI canvas at the main camera held by MainManager.
    transform.FindChild( "UI" ).GetComponent< Canvas >().worldCamera = mm.mainCamera;

    // Caches the UI objects by path. Every path must exist, or the .gameObject access throws here.
    frame = transform.FindChild( "UI/Scenario(Text)" ).gameObject;
    plate = transform.FindChild( "UI/Plate(Text)" ).gameObject;
    pic = transform.FindChild( "UI/Picture(Image)" ).gameObject;
    fade = transform.FindChild( "UI/Fade(Image)" ).gameObject;
    cursor = transform.FindChild( "UI/Cursor(Image)" ).gameObject;
    frameBack = transform.FindChild( "UI/ScenarioBack(Image)" ).gameObject;
    plateBack = transform.FindChild( "UI/PlateBack(Image)" ).gameObject;
    title = transform.FindChild( "UI/Title" ).gameObject;
    share = transform.FindChild( "UI/Share" ).gameObject;
    shareBack = transform.FindChild( "UI/ShareBack" ).gameObject;
    requestReview = transform.FindChild( "UI/RequestReview" ).gameObject;
    background = transform.FindChild( "UI/Background" ).gameObject;
    character = transform.FindChild( "UI/Character" ).gameObject;
    skip = transform.FindChild( "UI/Skip" ).gameObject;
    tutorial = transform.FindChild( "UI/Tutorial" ).gameObject;
    outline = transform.FindChild( "UI/Outline" ).gameObject;

    outlineCoverChild = outline.transform.FindChild( "Cover(Image)" ).gameObject;
    outlineTextChildList = new GameObject[ 2 ] {
      outline.transform.FindChild( "Outline1(Text)" ).gameObject,
      outline.transform.FindChild( "Outline2(Text)" ).gameObject,
    };

    epiMove = EPI_MOVE_NONE;

    // Starts with an empty text window, the black fade overlay on, and every panel that a token or
    // button opens later hidden.
    scenarioIndex = 0;
    frame.GetComponent< Text >().text = string.Empty;
    fade.SetActive( true );
    cursor.SetActive( false );
    title.SetActive( false );
    share.SetActive( false );
    shareBack.SetActive( false );
    requestReview.SetActive( false );
    tutorial.SetActive( false );
    outline.SetActive( false );

    // The skip control shows at once only in collection and setting modes. Tutorial page 1 and the
    // {s} token can show it later.
    skip.SetActive( mm.GetMode() == MainManager.Mode.collection || mm.GetMode() == MainManager.Mode.setting );

    // Manual mode plays the manual list between an opening page and a closing fade-out. The
    // opening page waits 0.5 s, clears the plate, fades in and goes on without stopping. Both
    // additions are made to scenarioTutorialList itself.
    if ( manual ) {
      scenarioList = scenarioTutorialList;
      scenarioList.Insert( 0, "{t05}{n}{f2}{v}" );
      scenarioList.Add( "{f3}" );
    }
    else {
      if ( epilogue ) {
        scenarioList = scenarioEpilogueList[ chapter ];

        // On round 0, chapter 4's closing pages go just before the final share page, so the share
        // panel still comes last.
        if ( chapter == 4 && mm.round == 0 ) {
          scenarioList.InsertRange( scenarioList.Count - 1, scenarioLastList );
        }
      }
      else {
        scenarioList = scenarioPrologueList[ chapter ];

        if ( chapter == 0 ) {
          // First proStory run: the manual's title page and its last two pages are dropped, and
          // the rest is inserted before the last three prologue pages, right after the prologue's
          // own first manual page.
          if ( mm.GetMode() == MainManager.Mode.proStory && mm.round == 0 ) {
            scenarioTutorialList.RemoveAt( 0 );
            scenarioTutorialList.RemoveAt( scenarioTutorialList.Count - 1 );
            scenarioTutorialList.RemoveAt( scenarioTutorialList.Count - 1 );
            scenarioList.InsertRange( scenarioList.Count - 3, scenarioTutorialList );
          }
          else {
            // Other runs remove the three pages just before the last two. Each RemoveAt(Count − 3)
            // pulls the next earlier page into that slot, so the prologue's manual page and the
            // page on each side of it go, and the final two pages stay.
            scenarioList.RemoveAt( scenarioList.Count - 3 );
            scenarioList.RemoveAt( scenarioList.Count - 3 );
            scenarioList.RemoveAt( scenarioList.Count - 3 );
          }
          // Chapter 0's prologue opens with the scrolling outline, so its panel and isOutline are
          // switched on here.
          outline.SetActive( true );
          isOutline = true;
        }
      }
    }
      
    playerList = new Player[] {
        new Player(),
        new Player()
      };

    enemy = new Enemy();

    fairy = new Fairy();

    queen = new Queen();
    
    playerObjList = new PlayerObj[] {
        new PlayerObj( character.transform.FindChild( "HeroA" ).gameObject ),
        new PlayerObj( character.transform.FindChild( "HeroB" ).gameObject ),
      };

    enemyObj = new EnemyObj( character.transform.FindChild( "Enemy" ).gameObject );

    fairyObj = new FairyObj( character.transform.FindChild( "Fairy" ).gameObject );

    queenObj = new QueenObj( character.transform.FindChild( "Queen" ).gameObject );

    // The heroes stand at x 380 above and below the centre, and the enemy at x −380. The attack
    // modes walk a hero from 380 to 300 and back.
    playerList[ 0 ].position = new Vector3( 380f, 200 );
    playerList[ 1 ].position = new Vector3( 380f, -200 );
    playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
    playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
    // Heroes start at 500 hit points and the enemy at 1000. Chapter 0's prologue lowers the enemy
    // to 300 below.
    playerList[ 0 ].InitHitpoint( 500 );
    playerList[ 1 ].InitHitpoint( 500 );

    enemy.position = new Vector3( -380f, 0f );
    enemy.InitHitpoint( 1000 );
    
    // The fairy's default (60, 600) is also where CHAPTER0_FAIRY_UE_IDO ends and where epilogues
    // leave the fairy.
    fairy.position = new Vector3( 60f, +600 );
    fairy.imageNum = 0;
    
    // The queen waits hidden at (650, 0). Only chapter 4's epilogue shows her, at (−180, 0).
    queen.position = new Vector3( 650f, -0 );
    queen.visible = false;

    if ( epilogue ) {

      if ( chapter == 4 ) {
        queen.visible = true;
        queen.position = new Vector3( -180f, -0 );
      }
    }
    else {
      // In chapter 0's prologue the enemy is visible with 300 hit points; the script's hits of 127
      // + 208 = 335 take it to 0, clamped. The fairy stands beside the enemy. Other prologues hide
      // the enemy and place the fairy, mirrored, at the enemy's spot.
      if ( chapter == 0 ) {
        enemy.visible = true;
        enemy.InitHitpoint( 300 );
        fairy.position = new Vector3( -180f, 0f );
        fairy.imageScale = new Vector3( 1f, 1f );
      }
      else {
        enemy.visible = false;
        fairy.position = new Vector3( -380f, 0f );
        fairy.imageScale = new Vector3( -1f, 1f );
      }

      // Manual mode hides both heroes.
      if ( manual ) {
        playerList[ 0 ].visible = false;
        playerList[ 1 ].visible = false;
      }
    }

    // Each epilogue chapter gets its own enemy sprite, and chapters 2 to 4 also get the effect
    // objects their moves need.
    if ( epilogue ) {

      Sprite sprite = null;
      if ( chapter == 0 ) {
        sprite = rs.monster_17;
      }
      else if ( chapter == 1 ) {
        sprite = rs.monster_18;
      }
      else if ( chapter == 2 ) {
        sprite = rs.monster_19;
        // The core is parented to the enemy image at (33, −15), so it moves with the image.
        // CHAPTER2_CORE_ARAWARERU fades it in.
        core = new GameObject( "Core" );
        core.AddComponent< Image >().sprite = rs.battleCore;
        core.GetComponent< Image >().SetNativeSize();
        core.transform.SetParent( enemyObj.chaObj.transform );
        core.transform.localPosition = new Vector3( 33, -15f );
        core.transform.localScale = Vector3.one;
        core.SetActive( false );
        
        blow = new GameObject( "Blow" );
        blow.AddComponent< Image >().sprite = rs.battleBlow;
        blow.GetComponent< Image >().SetNativeSize();
        blow.transform.SetParent( enemyObj.obj.transform );
        blow.transform.localPosition = Vector3.zero;
        blow.transform.localScale = Vector3.one;
        blow.SetActive( false );
        
        // The chapter 2 explosion sits under the enemy object. CHAPTER2_CORE_EXPLOSION copies the
        // core's local position into it before playing.
        explosion = new GameObject( "Explosion" );
        explosion.AddComponent< Image >().sprite = rs.battleExplosion;
        explosion.GetComponent< Image >().SetNativeSize();
        explosion.transform.SetParent( enemyObj.obj.transform );
        explosion.transform.localPosition = Vector3.one;
        explosion.transform.localScale = Vector3.one;
        explosion.SetActive( false );
      }
      else if ( chapter == 3 ) {
        sprite = rs.monster_20;
        // Sibling index 0 draws the barrier before the other character children, so it sits behind
        // them. x −220 places it between the enemy at −380 and the heroes at 380.
        barrier = new GameObject( "Barrier" );
        barrier.AddComponent< Image >().sprite = rs.battleBarrier;
        barrier.GetComponent< Image >().SetNativeSize();
        barrier.transform.SetParent( character.transform );
        barrier.transform.SetSiblingIndex( 0 );
        barrier.transform.localPosition = new Vector3( -220f, 0 );
        barrier.transform.localScale = Vector3.one;
        barrier.SetActive( false );
      }
      else if ( chapter == 4 ) {
        sprite = rs.monster_21;
        
        // The meteo starts at (600, 1100), and CHAPTER4_METEO_TIKAZUKU moves it down and to the
        // left. Sibling indices 10 and 11 draw the meteo and the explosion after any lower-index
        // children.
        meteo = new GameObject( "Meteo" );
        meteo.AddComponent< Image >().sprite = rs.battleMeteo;
        meteo.GetComponent< Image >().SetNativeSize();
        meteo.transform.SetParent( character.transform );
        meteo.transform.SetSiblingIndex( 10 );
        meteo.transform.localPosition = new Vector3( 600, 1100 );
        meteo.transform.localScale = Vector3.one;
        meteo.SetActive( false );
        
        explosion = new GameObject( "Explosion" );
        explosion.AddComponent< Image >().sprite = rs.battleExplosion;
        explosion.GetComponent< Image >().SetNativeSize();
        explosion.transform.SetParent( character.transform );
        explosion.transform.SetSiblingIndex( 11 );
        explosion.transform.localPosition = new Vector3( -200, 0 );
        explosion.transform.localScale = Vector3.one;
        explosion.SetActive( false );
      }

      // The flash overlay gets the same sprite as the enemy, so ActionAttackEnemy tints exactly
      // the enemy's shape.
      enemyObj.chaObj.GetComponent< Image >().sprite = sprite;
      enemyObj.chaObj.GetComponent< Image >().SetNativeSize();
      enemyObj.effObj.GetComponent< Image >().sprite = sprite;
      enemyObj.effObj.GetComponent< Image >().SetNativeSize();
    }
    else {

      // In chapter 0's prologue the fairy and enemy start fully transparent, and
      // CHAPTER0_FAIRY_APPEAR fades them in.
      if ( chapter == 0 ) {
        Sprite sprite = rs.monsterFireList[ 14 ];
        enemyObj.chaObj.GetComponent< Image >().sprite = sprite;
        enemyObj.chaObj.GetComponent< Image >().SetNativeSize();
        enemyObj.effObj.GetComponent< Image >().sprite = sprite;
        enemyObj.effObj.GetComponent< Image >().SetNativeSize();

        fairyObj.chaObj.GetComponent< Image >().color = new Color( 1, 1, 1, 0 );
        enemyObj.chaObj.GetComponent< Image >().color = new Color( 1, 1, 1, 0 );
        enemyObj.effObj.GetComponent< Image >().color = new Color( 1, 1, 1, 0 );
      }
    }

    // Places the objects and fills the bars once before the first frame. After this, SetText
    // writes only what has changed.
    SetInitText();

    SoundManager.Instance.StopBGM();
    SoundManager.Instance.StopSE();
  }
  
  // Update is called once per frame
  void Update () {

    // Set by any step that wants another pass in this frame: a fast-forwarded page, or a token
    // that switched mode so the new mode starts now rather than next frame. Each pass runs the
    // mode blocks in order, then the scene move.
    bool extentionFlag = false;

    do {

      extentionFlag = false;

      if ( mode == Mode.fadein ) {
        // Alpha falls by 1/64 for each 1/60 s of Time.deltaTime, so a fade takes about 64/60 ≈
        // 1.07 s at any frame rate. The first frame forces full black first.
        Image image = fade.GetComponent< Image >();
        if ( count == 0 ) {
          fade.SetActive( true );
          cursor.SetActive( false );
          image.color = new Color( 0, 0, 0, 1 );
        }
        
        image.color -= new Color( 0f, 0f, 0f, ( 1.0f / 64.0f ) ) * Time.deltaTime * 60.0f;
        if ( image.color.a <= 0.0f ) {
          // The mode returns to play before the overlay is hidden, and the play block further down
          // runs in this same pass.
          SetMode( Mode.play );
          fade.SetActive( false );
        }
      }

      if ( mode == Mode.fadeout ) {
        Image image = fade.GetComponent< Image >();
        if ( count == 0 ) {
          fade.SetActive( true );
          cursor.SetActive( false );
          image.color = new Color( 0, 0, 0, 0 );
        }
        
        image.color += new Color( 0f, 0f, 0f, ( 1.0f / 64.0f ) ) * Time.deltaTime * 60.0f;
        // Fade-out leaves the overlay black; a later {f2} or {f0} removes it.
        if ( image.color.a >= 1.0f ) {
          SetMode( Mode.play );
        }
      }

      // Single-hero attack: walk in, swing, apply damage while the number bounces, walk back, then
      // return to play. Every hand-over sets patternCount to 0, and the pattern checks are
      // sequential ifs, so the next pattern sets itself up and runs in the same pass.
      if ( mode == Mode.attack ) {
        if ( count == 0 ) {
          pattern = 0;
          patternCount = 0;
        }

        if ( pattern == 0 ) {
          if ( patternCount == 0 ) {
            chaCount = 0;
          }

          // The hero comes from the c field of the token, which must be 0 or 1 to index
          // playerList.
          Player player = playerList[ playerAttack.playerIndex ];
          player.speed = new Vector3( -5f, 0f );
          player.position += player.speed;
          player.imageScale = Vector3.one;

          // From x 380 at 5 units per frame, the hero reaches 300 after 16 frames.
          if ( player.position.x <= 300 ) {
            player.position.x = 300;

            player.imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();

            pattern = 1;
            patternCount = 0;
          }
          else {
            player.imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
          }
          chaCount++;
        }

        if ( pattern == 1 ) {
          if ( patternCount == 0 ) {
            effCount = 0;
            attCount = -1;
            numCount = -1;
            sndCount = -1;
          }

          // effCount 0–9 shows pose 2 and 10–19 shows pose 3 with the slash visible. The sound is
          // armed on the first slash frame and played further down in the same frame.
          if ( effCount >= 0 ) {

            Player player = playerList[ playerAttack.playerIndex ];

            int cnt = effCount / EFF_INTERVAL;
            player.imageNum = 2 + cnt;

            cnt = ( effCount / EFF_INTERVAL ) ;
            if ( cnt == 0 ) {
              enemyObj.dmgObj.SetActive( false );
              enemyObj.dmgObj.GetComponent< Image >().sprite = rs.battleZan;
              enemyObj.dmgObj.GetComponent< Image >().SetNativeSize();
            }
            else if ( cnt == 1 ) {
              enemyObj.dmgObj.SetActive( true );
              if ( sndCount == -1 ) {
                sndCount = 0;
              }
            }

            effCount += 1;

            cnt = effCount / EFF_INTERVAL;
            // When effCount reaches 20 the swing ends, and damage and the number start in this
            // same frame.
            if ( cnt == 2 ) {
              effCount = -1;
              attCount = 0;
              numCount = 0;
              player.imageNum = CHAPTER_COMMON_BRAVE_NORMAL;
              enemyObj.dmgObj.SetActive( false );
            }
          }
          
          if ( attCount == 0 ) {

            // A damage of −1, from an empty d field, changes nothing. Otherwise the enemy's hit
            // points are clamped at 0, so 335 damage against 300 leaves 0.
            if ( playerAttack.attackNum != -1 ) {
              enemy.hitpoint -= playerAttack.attackNum;
              if ( enemy.hitpoint < 0 ) {
                enemy.hitpoint = 0;
              }
            }
            
            attCount = -1;
          }

          // −2 marks the sound as played, so later frames of this step skip it.
          if ( sndCount == 0 ) {
            SoundManager.Instance.PlaySE( playerAttack.soundIndex );
            sndCount = -2;
          }
          
          if ( numCount >= 0 ) {

            bool showNum = true;
            if ( playerAttack.attackNum == -1 ) {
              showNum = false;
            }
            
            // Builds the number on frame 0. The value is padded to five digits, leading zeros are
            // hidden and the last slot always shows. 127 becomes 00127: slots 0 and 1 are hidden,
            // slots 2–4 show 1, 2 and 7, and delay is 2. A damage of 0 shows only slot 4.
            if ( numCount == 0 ) {
              if ( showNum ) {
                bool showDigit = false;
                int delay = 0;
                int numDigit = 5;
                for ( int i = 0; i < numDigit; i++ ) {
                  string numStr = playerAttack.attackNum.ToString().PadLeft( numDigit, '0' ).Substring( i, 1 );

                  if ( !showDigit ) {
                    if ( numStr != "0" ) {
                      showDigit = true;
                      delay = i;
                    }
                    else {
                      if ( i == numDigit - 1 ) {
                        showDigit = true;
                        delay = i;
                      }
                    }
                  }

                  enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" ).gameObject.SetActive( showDigit );
                  enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" ).GetComponent< Image >().sprite = rs.numAList[ int.Parse( numStr ) ];
                }
                enemyObj.numObj.SetActive( true );

                // The number shifts 37.5 units per digit of the value, for example 112.5 for 127.
                enemyObj.numObj.transform.localPosition = new Vector3( 37.5f * playerAttack.attackNum.ToString().Length, enemyObj.numObj.transform.localPosition.y );
                enemy.StartNum( delay );
              }
              else {
                // With no number to show, counting jumps to frame 40, so this step waits 40 frames
                // instead of 80.
                numCount = 40;
              }
            }
            
            if ( showNum ) {
              int numDigit = 5;
              {
                enemy.ActionNum( numCount );
                for ( int i = 0; i < numDigit; i++ ) {
                  Transform child = enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" );
                  child.localPosition = new Vector3( child.localPosition.x, enemy.numYList[ i ] );
                }
              }
            }
            
            numCount += 1;
            // After 80 number frames, the number is hidden and the walk back starts.
            if ( numCount >= 80 ) {
              numCount = -1;
              enemyObj.numObj.SetActive( false );

              pattern = 2;
              patternCount = 0;
            }
          }
        }
        
        if ( pattern == 2 ) {
          if ( patternCount == 0 ) {
            chaCount = 0;
          }
          
          Player player = playerList[ playerAttack.playerIndex ];
          player.speed = new Vector3( 5f, 0f );
          player.position += player.speed;
          player.imageScale = new Vector3( -1f, 1f );

          // Back at x 380 after 16 frames. The image is mirrored while the hero walks right and
          // unmirrored in the last step.
          if ( player.position.x >= 380 ) {
            player.position.x = 380;

            player.imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();

            pattern = 3;
            patternCount = 0;
          }
          else {
            player.imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
          }
          chaCount++;
        }

        if ( pattern == 3 ) {
          Player player = playerList[ playerAttack.playerIndex ];
          player.imageScale = Vector3.one;
          // Only the acting hero's own hit points decide the pinch image here.
          if ( player.isDying && player.hitpoint <= 100 ) {
            player.imageNum = 4 + EpiloguePlayerWalkNum();
          }

          SetMode( Mode.play );
        }
        
        patternCount++;
      }

      // Both heroes walk, swing and return together. Damage, sound and number come from the single
      // playerAttack, and its hero index is not read from an {a2…} token.
      if ( mode == Mode.allAttack ) {
        if ( count == 0 ) {
          pattern = 0;
          patternCount = 0;
        }

        if ( pattern == 0 ) {
          if ( patternCount == 0 ) {
            chaCount = 0;
          }

          // Both heroes start at x 380 and move alike, so they reach 300 on the same frame.
          for ( int i = 0; i < playerList.Length; i++ ) {
            Player player = playerList[ i ];
            player.speed = new Vector3( -5f, 0f );
            player.position += player.speed;
            player.imageScale = Vector3.one;

            if ( player.position.x <= 300 ) {
              player.position.x = 300;
              
              player.imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();

              pattern = 1;
              patternCount = 0;
            }
            else {
              player.imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
            }
          }
          
          chaCount++;
        }

        if ( pattern == 1 ) {
          if ( patternCount == 0 ) {
            effCount = 0;
            attCount = -1;
            numCount = -1;
            sndCount = -1;
          }

          if ( effCount >= 0 ) {

            // Both heroes show pose 2 and then pose 3 on the same frames. The slash, damage and
            // number follow the same timing as the single attack.
            for ( int i = 0; i < playerList.Length; i++ ) {
              Player player = playerList[ i ];

              int cnt = effCount / EFF_INTERVAL;
              player.imageNum = 2 + cnt;
            }

            int cnt2 = ( effCount / EFF_INTERVAL ) ;
            if ( cnt2 == 0 ) {
              enemyObj.dmgObj.SetActive( false );
              enemyObj.dmgObj.GetComponent< Image >().sprite = rs.battleZan;
              enemyObj.dmgObj.GetComponent< Image >().SetNativeSize();
            }
            else if ( cnt2 == 1 ) {
              enemyObj.dmgObj.SetActive( true );
              if ( sndCount == -1 ) {
                sndCount = 0;
              }
            }

            effCount += 1;

            cnt2 = effCount / EFF_INTERVAL;
            if ( cnt2 == 2 ) {
              effCount = -1;
              attCount = 0;
              numCount = 0;
              
              for ( int i = 0; i < playerList.Length; i++ ) {
                Player player = playerList[ i ];

                player.imageNum = CHAPTER_COMMON_BRAVE_NORMAL;
              }
              enemyObj.dmgObj.SetActive( false );
            }
          }

          if ( attCount == 0 ) {

            if ( playerAttack.attackNum != -1 ) {
              enemy.hitpoint -= playerAttack.attackNum;
              if ( enemy.hitpoint < 0 ) {
                enemy.hitpoint = 0;
              }
            }
            
            attCount = -1;
          }
          
          if ( sndCount == 0 ) {
            SoundManager.Instance.PlaySE( playerAttack.soundIndex );
            sndCount = -2;
          }
          
          if ( numCount >= 0 ) {
            bool showNum = true;
            if ( playerAttack.attackNum == -1 ) {
              showNum = false;
            }

            // Same five-slot digit layout and stagger as the single attack, built once on frame 0.
            if ( numCount == 0 ) {
              if ( showNum ) {
                bool showDigit = false;
                int delay = 0;
                int numDigit = 5;
                for ( int i = 0; i < numDigit; i++ ) {
                  string numStr = playerAttack.attackNum.ToString().PadLeft( numDigit, '0' ).Substring( i, 1 );
                  
                  if ( !showDigit ) {
                    if ( numStr != "0" ) {
                      showDigit = true;
                      delay = i;
                    }
                    else {
                      if ( i == numDigit - 1 ) {
                        showDigit = true;
                        delay = i;
                      }
                    }
                  }

                  enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" ).gameObject.SetActive( showDigit );
                  enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" ).GetComponent< Image >().sprite = rs.numAList[ int.Parse( numStr ) ];
                }
                enemyObj.numObj.SetActive( true );

                enemyObj.numObj.transform.localPosition = new Vector3( 37.5f * playerAttack.attackNum.ToString().Length, enemyObj.numObj.transform.localPosition.y );
                enemy.StartNum( delay );
              }
              else {
                numCount = 40;
              }
            }
            
            if ( showNum ) {
              int numDigit = 5;
              {
                enemy.ActionNum( numCount );
                for ( int i = 0; i < numDigit; i++ ) {
                  Transform child = enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" );
                  child.localPosition = new Vector3( child.localPosition.x, enemy.numYList[ i ] );
                }
              }
            }
            
            numCount += 1;
            if ( numCount >= 80 ) {
              numCount = -1;
              enemyObj.numObj.SetActive( false );

              pattern = 2;
              patternCount = 0;
            }
          }
        }
        
        if ( pattern == 2 ) {
          if ( patternCount == 0 ) {
            chaCount = 0;
          }
          
          // Walking back mirrors both heroes, and both reach x 380 after 16 frames.
          for ( int i = 0; i < playerList.Length; i++ ) {
            Player player = playerList[ i ];
            player.speed = new Vector3( 5f, 0f );
            player.position += player.speed;
            player.imageScale = new Vector3( -1f, 1f );
            
          if ( player.position.x >= 380 ) {
            player.position.x = 380;
            
              player.imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
              
              pattern = 3;
              patternCount = 0;
            }
            else {
              player.imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
            }
          }
          
          chaCount++;
        }

        if ( pattern == 3 ) {
          for ( int i = 0; i < playerList.Length; i++ ) {
            Player player = playerList[ i ];
            player.imageScale = Vector3.one;
            if ( player.isDying && player.hitpoint <= 100 ) {
              player.imageNum = 4 + EpiloguePlayerWalkNum();
            }
          }

          SetMode( Mode.play );
        }
        
        patternCount++;
      }


      // No walk or swing here. Damage, sound and number all start on the first frame, the number
      // bounces for 100 frames, and then play resumes. {a1[d4581,u23]} pads to 04581, so slots 1
      // to 4 show 4581.
      if ( mode == Mode.specialAttack ) {
        if ( count == 0 ) {
          pattern = 0;
          patternCount = 0;
        }
        
        if ( pattern == 0 ) {
          if ( patternCount == 0 ) {
            attCount = 0;
            numCount = 0;
            sndCount = 0;
          }

          if ( attCount == 0 ) {
            // The damage is subtracted as parsed and clamped at 0; 99999 empties any of the hit
            // point totals set in Start.
            enemy.hitpoint -= playerAttack.attackNum;
            if ( enemy.hitpoint < 0 ) {
              enemy.hitpoint = 0;
            }
            
            attCount = -1;
          }
          
          if ( sndCount == 0 ) {
            SoundManager.Instance.PlaySE( playerAttack.soundIndex );
            sndCount = -1;
          }

          if ( numCount >= 0 ) {
            
              if ( numCount == 0 ) {
                
                bool showDigit = false;
                int delay = 0;
                int numDigit = 5;
                for ( int i = 0; i < numDigit; i++ ) {
                  string numStr = playerAttack.attackNum.ToString().PadLeft( numDigit, '0' ).Substring( i, 1 );
                  
                  if ( !showDigit ) {
                    if ( numStr != "0" ) {
                      showDigit = true;
                      delay = i;
                    }
                    else {
                      if ( i == numDigit - 1 ) {
                        showDigit = true;
                        delay = i;
                      }
                    }
                  }
                  
                  enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" ).gameObject.SetActive( showDigit );
                  enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" ).GetComponent< Image >().sprite = rs.numAList[ int.Parse( numStr ) ];
                }
                enemyObj.numObj.SetActive( true );
                
                enemyObj.numObj.transform.localPosition = new Vector3( 37.5f * playerAttack.attackNum.ToString().Length, enemyObj.numObj.transform.localPosition.y );
                enemy.StartNum( delay );
              
            }
            
            {
              int numDigit = 5;
              {
                enemy.ActionNum( numCount );
                for ( int i = 0; i < numDigit; i++ ) {
                  Transform child = enemyObj.numObj.transform.FindChild( "Num" + i + "(Image)" );
                  child.localPosition = new Vector3( child.localPosition.x, enemy.numYList[ i ] );
                }
              }
            }
            
            numCount += 1;
            // This mode shows the number for 100 frames, against 80 in the other attack modes.
            if ( numCount >= 100 ) {
              numCount = -1;
              enemyObj.numObj.SetActive( false );

              pattern = 1;
            }
          }
        }
        
        if ( pattern == 1 ) {
          SetMode( Mode.play );
        }

        patternCount++;
      }

      // Enemy hits. The enemy flashes for 31 frames; then every entry applies its damage, plays
      // its sound and shows its number over its target at once, while the text window shakes.
      // After 80 number frames, each hit hero still marked isDying with 100 or fewer hit points
      // gets the pinch image and the orange window.
      if ( mode == Mode.damage ) {
        
        if ( count == 0 ) {
          pattern = 0;
          patternCount = 0;
        }
        
        if ( pattern == 0 ) {
          if ( patternCount == 0 ) {
            effCount = 0;
            attCount = -1;
            numCount = -1;
            shaCount = -1;
            sndCount = -1;
          }
          
          if ( effCount >= 0 ) {
            // ActionAttackEnemy returns false on its 31st call, when cnt is 30.
            bool flashing = ActionAttackEnemy( effCount );

            if ( !flashing ) {
              effCount = -1;
              attCount = 0;
              numCount = 0;
              shaCount = 0;
              sndCount = 0;
            }
            else {
              effCount++;
            }
          }
          
          if ( attCount == 0 ) {
            
            // Each entry subtracts from its target, clamped at 0. In chapter 4's epilogue hero 0
            // takes 232 and then, in the next token, 231, going 500 → 268 → 37, under the pinch
            // limit.
            for ( int i = 0; i < enemyAttackList.Count; i++ ) {
              EnemyAttack enemyAttack = enemyAttackList[ i ];
              Player player = playerList[ enemyAttack.playerIndex ];

              player.hitpoint -= enemyAttack.attackNum;
              if ( player.hitpoint < 0 ) {
                player.hitpoint = 0;
              }
            }
            attCount = -1;
          }
          
          if ( sndCount == 0 ) {
            for ( int i = 0; i < enemyAttackList.Count; i++ ) {
              EnemyAttack enemyAttack = enemyAttackList[ i ];
              SoundManager.Instance.PlaySE( enemyAttack.soundIndex );
            }
            
            sndCount = -1;
          }
          
          if ( numCount >= 0 ) {

            if ( numCount == 0 ) {

              // Each targeted hero's number is built with the same five-slot layout, and its
              // stagger starts on this frame.
              for ( int i = 0; i < enemyAttackList.Count; i++ ) {
                EnemyAttack enemyAttack = enemyAttackList[ i ];
                Player player = playerList[ enemyAttack.playerIndex ];
                PlayerObj playerObj = playerObjList[ enemyAttack.playerIndex ];

              bool showDigit = false;
              int delay = 0;
                int numDigit = 5;
              for ( int j = 0; j < numDigit; j++ ) {
                  string numStr = enemyAttack.attackNum.ToString().PadLeft( numDigit, '0' ).Substring( j, 1 );
                
                if ( !showDigit ) {
                  if ( numStr != "0" ) {
                    showDigit = true;
                    delay = j;
                  }
                  else {
                    if ( j == numDigit - 1 ) {
                      showDigit = true;
                      delay = j;
                    }
                  }
                }
                
                  playerObj.numObj.transform.FindChild( "Num" + j + "(Image)" ).gameObject.SetActive( showDigit );
                  playerObj.numObj.transform.FindChild( "Num" + j + "(Image)" ).GetComponent< Image >().sprite = rs.numAList[ int.Parse( numStr ) ];
                }
                playerObj.numObj.SetActive( true );
                
                playerObj.numObj.transform.localPosition = new Vector3( 37.5f * enemyAttack.attackNum.ToString().Length, playerObj.numObj.transform.localPosition.y );
                player.StartNum( delay );
                
              }
            }

            // for move number
            {
              // Calls ActionNum once per entry each frame, then copies every digit's height into
              // its slot.
              for ( int i = 0; i < enemyAttackList.Count; i++ ) {
                int numDigit = 5;
                {
                  EnemyAttack enemyAttack = enemyAttackList[ i ];
                  Player player = playerList[ enemyAttack.playerIndex ];
                  player.ActionNum( numCount );
                  PlayerObj playerObj = playerObjList[ enemyAttack.playerIndex ];
                  for ( int j = 0; j < numDigit; j++ ) {
                    Transform child = playerObj.numObj.transform.FindChild( "Num" + j + "(Image)" );
                    child.localPosition = new Vector3( child.localPosition.x, player.numYList[ j ] );
                  }
                }
              }
            }

            numCount += 1;
            
            // After 80 frames, every targeted hero's number is hidden and the step moves on to the
            // pinch check.
            if ( numCount >= 80 ) {
              
              for ( int i = 0; i < enemyAttackList.Count; i++ ) {
                EnemyAttack enemyAttack = enemyAttackList[ i ];
                PlayerObj playerObj = playerObjList[ enemyAttack.playerIndex ];
                playerObj.numObj.SetActive( false );
              }
              
              pattern = 1;
            }
          }

          // The window shake runs alongside the number and ends after its frame 20.
          if ( shaCount >= 0 ) {
            if ( ActionFrame( shaCount ) ) {
              shaCount++;
            }
            else {
              shaCount = -1;
            }
          }

          patternCount++;
        }

        if ( pattern == 1 ) {
          
          for ( int i = 0; i < enemyAttackList.Count; i++ ) {
            EnemyAttack enemyAttack = enemyAttackList[ i ];
            Player player = playerList[ enemyAttack.playerIndex ];
            
            if ( player.isDying && player.hitpoint <= 100 ) {
              player.imageNum = 4 + EpiloguePlayerWalkNum();
              SetWindowColor( true );
            }
          }
          
          SetMode( Mode.play );
        }
      }
      
      // Reads script characters, one per pass. That is normally one character per frame, and the
      // whole page in one frame while fast-forwarding.
      if ( mode == Mode.play ) {
        
        // Counts a {tNN} pause down in real seconds. Reading resumes only when the value is
        // exactly 0, which the clamp guarantees.
        if ( stopTime > 0 ) {
          stopTime -= Time.deltaTime;
          if ( stopTime < 0 ) {
            stopTime = 0;
          }
        }

        if ( stopTime == 0 ) {
          
          // Past the last page nothing is read; NextPage decides what happens there.
          if ( scenarioPage < scenarioList.Count ) {

            // Page finished. With no scene move running, a {v} page advances at once and any other
            // page waits for NextPage. With a move running the page stays here until the move
            // ends, and a fast-forward request becomes an outline skip.
            if ( scenarioIndex >= scenarioList[ scenarioPage ].Length ) {
              if ( !isChapterMove ) {
                if ( nonStopFlag ) {
                  nonStopFlag = false;
                  NextPage();
                }
                else {
                  SetMode( Mode.wait );
                  allFlag = false;
                }
              }
              else {
                if ( allFlag ) {
                  allFlag = false;
                  if ( isOutline ) {
                    outlineAllFlag = true;
                  }
                }
              }
            }
            else {
              // While fast-forwarding, each character asks for another pass, so the rest of the
              // page is read in this frame.
              if ( allFlag ) {
                extentionFlag = true;
              }

              // Characters other than { go straight into the text window. Every token handler
              // leaves scenarioIndex on the closing }, and the shared increment after the handlers
              // steps past it.
              string token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
              scenarioIndex++;
              if ( token == "{" ) {
                token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                scenarioIndex++;

                if ( token == "p" ) {

                  // {pName} loads Texture/Name from Resources into the picture and sizes it
                  // natively; {p} hides the picture.
                  int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                  scenarioIndex = splitIndex;

                  if ( token == string.Empty ) {
                    pic.SetActive( false );
                    pic.GetComponent< Image >().sprite = null;
                  }
                  else {
                    pic.SetActive( true );
                    pic.GetComponent< Image >().sprite = Resources.Load< Sprite >( "Texture/" + token );
                    pic.GetComponent< Image >().SetNativeSize();
                  }
                  
                }
                else if ( token == "f" ) {

                  // One digit follows f: 0 hides the overlay, 1 makes it opaque black at once, 2
                  // and 3 start a fade that begins in this frame.
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                  scenarioIndex++;

                  if ( token == "0" ) {
                    fade.SetActive( false );
                  }
                  else if ( token == "1" ) {
                    fade.SetActive( true );
                    fade.GetComponent< Image >().color = new Color( 0, 0, 0, 1 );
                  }
                  else if ( token == "2" ) {
                    SetMode( Mode.fadein );
                    extentionFlag = true;
                  }
                  else if ( token == "3" ) {
                    SetMode( Mode.fadeout );
                    extentionFlag = true;
                  }
                }
                else if ( token == "t" ) {

                  // {tNN} takes exactly two digits in tenths of a second: {t05} is 0.5 s and {t10}
                  // is 1.0 s.
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 2 );
                  scenarioIndex += 2;

                  stopTime = float.Parse( token ) / 10.0f;
                }
                else if ( token == "n" ) {
                  // {nName} shows the name plate with that text, and {n} hides the plate and
                  // clears it.
                  int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                  scenarioIndex = splitIndex;

                  if ( token == string.Empty ) {
                    plateBack.SetActive( false );
                    plate.GetComponent< Text >().text = string.Empty;
                  }
                  else {
                    plateBack.SetActive( true );
                    plate.GetComponent< Text >().text = token;
                  }
                }
                else if ( token == "q" ) {
                  
                  // {qN} shows chapter number N + 1 with storyTitle[N] and records N in
                  // UIDetail.chapter, so {q0} shows 1. {q} hides the title.
                  int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                  scenarioIndex = splitIndex;
                  
                  if ( token == string.Empty ) {
                    title.SetActive( false );
                  }
                  else {
                    title.SetActive( true );
                    int num = int.Parse( token );
                    title.transform.FindChild( "Num(Text)" ).GetComponent< Text >().text = ( num + 1 ).ToString();
                    title.transform.FindChild( "Title(Text)" ).GetComponent< Text >().text = SettingData.storyTitle[ num ];

                    UIDetail.chapter = num;
                  }
                }
                else if ( token == "s" ) {
                  // {sN} opens the share panel and the skip control and sets epiMove to LAST.
                  // Collection mode hides the share button, and N of 4 picks the ending label
                  // instead of the continue label.
                  int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                  scenarioIndex = splitIndex;

                  share.SetActive( true );
                  shareBack.SetActive( true );
                  skip.SetActive( true );

                  epiMove = EPI_MOVE_LAST;
                  if ( mm.GetMode() == MainManager.Mode.collection ) {
                    shareBack.transform.FindChild( "Share(Image)" ).gameObject.SetActive( false );
                    shareBack.transform.FindChild( "Share(Text)" ).gameObject.SetActive( false );
                  }
                  else {
                    shareBack.transform.FindChild( "Share(Image)" ).gameObject.SetActive( true );
                    shareBack.transform.FindChild( "Share(Text)" ).gameObject.SetActive( true );
                  }

                  if ( token == "4" ) {
                    shareBack.transform.FindChild( "Continue(Text)" ).GetComponent< Text >().text = "完";
                  }
                  else {
                    shareBack.transform.FindChild( "Continue(Text)" ).GetComponent< Text >().text = "つづく";
                  }
                }
                else if ( token == "c" ) {
                  // {c} skips the }, shows the rest of the page at once centred, then jumps to the
                  // last character so the shared increment ends the page. In "{n}{r}{c}\n…" the
                  // shown text starts with the line break.
                  scenarioIndex++;
                  frame.GetComponent< Text >().alignment = TextAnchor.UpperCenter;
                  frame.GetComponent< Text >().text = scenarioList[ scenarioPage ].Substring( scenarioIndex );
                  scenarioIndex = scenarioList[ scenarioPage ].Length - 1;
                }
                else if ( token == "r" ) {
                  // {rN} plays music track N, and {r} stops the music.
                  int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                  scenarioIndex = splitIndex;

                  if ( token == string.Empty ) {
                    SoundManager.Instance.StopBGM();
                  }
                  else {
                    SoundManager.Instance.PlayBGM( int.Parse( token ) );
                  }
                }
                else if ( token == "u" ) {
                  // {uN} plays sound N, and {u} stops sound effects.
                  int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                  scenarioIndex = splitIndex;
                  
                  if ( token == string.Empty ) {
                    SoundManager.Instance.StopSE();
                  }
                  else {
                    SoundManager.Instance.PlaySE( int.Parse( token ) );
                  }
                }
                else if ( token == "a" ) {
                  // {aK[…]} is an attack: K of 0 is one hero, 1 is the special attack, 2 is both
                  // heroes, and any other K acts as 0. Only K 0 has the cP field. {a0[c1,d208,u8]}
                  // means hero 1, damage 208, sound 8. A malformed field logs an error and parsing
                  // continues.
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                  scenarioIndex++;

                  int moveType = 0;

                  if ( token == "0" ) {
                    moveType = 0;
                  }
                  else if ( token == "1" ) {
                    moveType = 1;
                  }
                  else if ( token == "2" ) {
                    moveType = 2;
                  }

                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                  scenarioIndex++;

                  if ( token == "[" ) {

                    playerAttack = new PlayerAttack();

                    if ( moveType == 0 ) {

                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "c" ) {
                        token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                        scenarioIndex++;
                        playerAttack.playerIndex = int.Parse( token );
                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }

                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "," ) {

                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }

                    }

                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                    scenarioIndex++;
                    if ( token == "d" ) {

                      // The damage runs up to the next comma. An empty value, as in {a0[c0,d,u8]},
                      // becomes −1.
                      int splitIndex = scenarioList[ scenarioPage ].IndexOf( ",", scenarioIndex );
                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                      scenarioIndex = splitIndex;

                      if ( token == string.Empty ) {
                        playerAttack.attackNum = -1;
                      }
                      else {
                        playerAttack.attackNum = int.Parse( token );
                      }

                    }
                    else {
                      Debug.LogError( "Error!!" );
                    }

                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                    scenarioIndex++;
                    if ( token == "," ) {
                      
                    }
                    else {
                      Debug.LogError( "Error!!" );
                    }
                    
                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                    scenarioIndex++;
                    if ( token == "u" ) {
                      
                      // The sound runs up to ]. Leading zeros parse normally, so u08 is sound 8.
                      int splitIndex = scenarioList[ scenarioPage ].IndexOf( "]", scenarioIndex );
                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                      scenarioIndex = splitIndex;
                      
                      playerAttack.soundIndex = int.Parse( token );
                    }
                    else {
                      Debug.LogError( "Error!!" );
                    }
                    
                  }
                  else {
                    Debug.LogError( "Error!!" );
                  }

                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                  scenarioIndex++;
                  if ( token == "]" ) {
                    
                  }
                  else {
                    Debug.LogError( "Error!!" );
                  }

                  // The new mode starts in this same frame through another pass.
                  if ( moveType == 0 ) {
                    SetMode( Mode.attack );
                    extentionFlag = true;
                  }
                  else if ( moveType == 1 ) {
                    SetMode( Mode.specialAttack );
                    extentionFlag = true;
                  }
                  else if ( moveType == 2 ) {
                    SetMode( Mode.allAttack );
                    extentionFlag = true;
                  }
                }
                else if ( token == "d" ) {
                  // {d[cP,dN,uS][…]} reads one bracket group per enemy hit. After each ], the next
                  // character is peeked without being consumed, and a further [ continues the
                  // loop. {d[c0,d214,u16][c1,d224,u16]} yields 214 damage on hero 0 and 224 on
                  // hero 1.
                  enemyAttackList = new List< EnemyAttack >();

                  bool next = false;
                  do {
                    next = false;

                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                    scenarioIndex++;
                    if ( token == "[" ) {

                      EnemyAttack enemyAttack = new EnemyAttack();

                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "c" ) {
                        token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                        scenarioIndex++;
                        enemyAttack.playerIndex = int.Parse( token );
                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }

                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "," ) {

                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }
                      
                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "d" ) {

                        int splitIndex = scenarioList[ scenarioPage ].IndexOf( ",", scenarioIndex );
                        token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                        scenarioIndex = splitIndex;

                        enemyAttack.attackNum = int.Parse( token );
                        
                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }

                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "," ) {
                        
                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }
                      
                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "u" ) {

                        int splitIndex = scenarioList[ scenarioPage ].IndexOf( "]", scenarioIndex );
                        token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                        scenarioIndex = splitIndex;

                        enemyAttack.soundIndex = int.Parse( token );
                        
                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }

                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      scenarioIndex++;
                      if ( token == "]" ) {
                        
                      }
                      else {
                        Debug.LogError( "Error!!" );
                      }

                      token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                      if ( token == "[" ) {
                        next = true;
                      }

                      enemyAttackList.Add( enemyAttack );
                    }
                    else {
                      Debug.LogError( "Error!!" );
                    }
                  } while ( next );
                  
                  SetMode( Mode.damage );
                  extentionFlag = true;
                }
                else if ( token == "v" ) {
                  // {v} takes effect only when the page runs out of characters.
                  nonStopFlag = true;
                }
                else if ( token == "b" ) {
                  // {bXN} uses X to pick the move kind and N as its id. It starts the move with
                  // sub-step and frame count at 0, and page reading continues while the move runs.
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                  scenarioIndex++;
                  if ( token == "c" ) {
                    this.moveType = MOVE_TYPE_COMMON;
                    int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                    scenarioIndex = splitIndex;
                  }
                  else if ( token == "s" ) {
                    this.moveType = MOVE_TYPE_CHAPTER;
                    int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                    scenarioIndex = splitIndex;
                  }
                  else if ( token == "t" ) {
                    this.moveType = MOVE_TYPE_TUTORIAL;
                    int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                    scenarioIndex = splitIndex;
                  }
                  else if ( token == "o" ) {
                    this.moveType = MOVE_TYPE_OUTLINE;
                    int splitIndex = scenarioList[ scenarioPage ].IndexOf( "}", scenarioIndex );
                    token = scenarioList[ scenarioPage ].Substring( scenarioIndex, splitIndex - scenarioIndex );
                    scenarioIndex = splitIndex;
                  }
                  else {
                    Debug.LogError( "Error!!" );
                  }
                  
                  isChapterMove = true;
                  chapterMove = int.Parse( token );
                  chapterMovePattern = 0;
                  chapterMovePatternCount = 0;
                }
                else if ( token == "m" ) {
                  // {mXY} shows both hero bars when X is 1 and the enemy bar when Y is 1; any
                  // other digit hides them. {m10} keeps the hero bars and hides the enemy bar.
                  bool visible = false;

                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                  scenarioIndex++;
                  visible = token == "1";
                  for ( int i = 0; i < playerObjList.Length; i++ ) {
                    playerObjList[ i ].barObj.SetActive( visible );
                  }
                  
                  token = scenarioList[ scenarioPage ].Substring( scenarioIndex, 1 );
                  scenarioIndex++;
                  visible = token == "1";
                  enemyObj.barObj.SetActive( visible );
                }
                
                scenarioIndex++;
              }
              else {
                Text text = frame.GetComponent< Text >();
                text.text = text.text + token;
              }
            }
          }
        }
      }

      // Toggles the cursor every 20 frames, starting on the first wait frame. Once the share panel
      // has set epiMove, the cursor stays hidden.
      if ( mode == Mode.wait ) {
        if ( ( count % 20 ) == 0 ) {
          cursor.SetActive( ! cursor.activeSelf );
        }

        if ( epiMove != EPI_MOVE_NONE ) {
          cursor.SetActive( false );
        }
      }

      if ( mode == Mode.pause ) {
        
      }

      // Runs one step of the active scene move per pass, whatever the Mode is, and counts its
      // frames at the end.
      if ( isChapterMove ) {
        if ( moveType == MOVE_TYPE_COMMON ) {

          // Normal and pinch poses take effect in one frame, with the window colour to match.
          if ( chapterMove == CHAPTER_COMMON_BRAVE_NORMAL ) {
            playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
            playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();

            SetWindowColor( false );
            
            isChapterMove = false;
          }
          else if ( chapterMove == CHAPTER_COMMON_BRAVE_PINCH ) {
            playerList[ 0 ].imageNum = 4 + EpiloguePlayerWalkNum();
            playerList[ 1 ].imageNum = 4 + EpiloguePlayerWalkNum();
            
            SetWindowColor( true );

            isChapterMove = false;
          }
          else if ( chapterMove == CHAPTER_COMMON_BRAVE_KAERU ) {
            // Walks both heroes right to x 650, which takes 54 frames from 380. Only hero 0's
            // position is tested, and both heroes are snapped.
            if ( chapterMovePattern == 0 ) {
              if ( chapterMovePatternCount == 0 ) {
                playerList[ 0 ].speed = new Vector3( 5f, 0f );
                playerList[ 1 ].speed = new Vector3( 5f, 0f );

                playerList[ 0 ].imageScale = new Vector3( -1f, 1f );
                playerList[ 1 ].imageScale = new Vector3( -1f, 1f );
                chaCount = 0;
              }

              playerList[ 0 ].position += playerList[ 0 ].speed;
              playerList[ 1 ].position += playerList[ 1 ].speed;

              if ( playerList[ 0 ].position.x >= 650 ) {
                playerList[ 0 ].position.x = 650;
                playerList[ 1 ].position.x = 650;

                playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();

                isChapterMove = false;
              }
              else {
                playerList[ 0 ].imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
                playerList[ 1 ].imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
              }
              chaCount++;
            }
          }
          else if ( chapterMove == CHAPTER_COMMON_BRAVE_ARAWARERU ) {
            // Walks both heroes back left to x 380 with the walk animation. Only hero 0 is tested.
            if ( chapterMovePattern == 0 ) {
              if ( chapterMovePatternCount == 0 ) {
                playerList[ 0 ].speed = new Vector3( -5f, 0f );
                playerList[ 1 ].speed = new Vector3( -5f, 0f );

                playerList[ 0 ].imageScale = Vector3.one;
                playerList[ 1 ].imageScale = Vector3.one;
                chaCount = 0;
              }

              playerList[ 0 ].position += playerList[ 0 ].speed;
              playerList[ 1 ].position += playerList[ 1 ].speed;

              if ( playerList[ 0 ].position.x <= 380 ) {
                playerList[ 0 ].position.x = 380;
                playerList[ 1 ].position.x = 380;
                
                playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                
                isChapterMove = false;
              }
              else {
                playerList[ 0 ].imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
                playerList[ 1 ].imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
              }
              chaCount++;
            }
          }
          else if ( chapterMove == CHAPTER_COMMON_ENEMY_DEFEAT ) {
            if ( chapterMovePattern == 0 ) {

              // ActionDefeatEnemy returns false once the enemy has blinked and faded out.
              bool running = ActionDefeatEnemy( chapterMovePatternCount );
              if ( !running ) {
                isChapterMove = false;
              }
            }
          }
          else if ( chapterMove == CHAPTER_COMMON_PLAYER_NO_DYING ) {
            // Both heroes return to the normal pose, stop being candidates for the pinch pose, and
            // the window turns white again.
            if ( chapterMovePattern == 0 ) {
              playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
              playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
              playerList[ 0 ].isDying = false;
              playerList[ 1 ].isDying = false;
              
              SetWindowColor( false );
              
              isChapterMove = false;
            }
          }
        }

        else if ( moveType == MOVE_TYPE_CHAPTER ) {
          if ( chapter == 0 ) {
            // Adds 0.01 alpha per frame to the fairy and the enemy, which Start made transparent,
            // so they reach full opacity in about 100 frames.
            if ( chapterMove == CHAPTER0_FAIRY_APPEAR ) {
              if ( chapterMovePattern == 0 ) {
                float alpha = fairyObj.chaObj.GetComponent< Image >().color.a;
                alpha += 0.01f;
                fairyObj.chaObj.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
                enemyObj.chaObj.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
                enemyObj.effObj.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
                
                if ( alpha >= 1 ) {
                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER0_FAIRY_UE_IDO ) {
              if ( chapterMovePattern == 0 ) {

                // (240, 600) is the path from the fairy's start at (−180, 0) to (60, 600). At 5
                // units per frame the move takes about 130 frames, and only y is tested.
                if ( chapterMovePatternCount == 0 ) {
                  fairy.speed = new Vector3( 240f, 600f ).normalized * 5.0f;
                  fairy.imageScale = new Vector3( -1f, 1f );
                }

                fairy.position += fairy.speed;

                if ( fairy.position.y >= 600 ) {
                  fairy.position.y = 600f;
                  fairy.imageScale = new Vector3( 1f, 1f );
                  isChapterMove = false;
                }
                chaCount++;
              }
            }
            else if ( chapterMove == CHAPTER0_FAIRY_HIDARI_IDO ) {
              if ( chapterMovePattern == 0 ) {
                
                // (−440, −600) leads from (60, 600) back down to (−380, 0), the enemy's spot. The
                // move takes about 149 frames and stops when y reaches 0.
                if ( chapterMovePatternCount == 0 ) {
                  fairy.speed = -new Vector3( 440f, 600f ).normalized * 5.0f;
                  fairy.imageScale = new Vector3( 1f, 1f );
                }
                
                fairy.position += fairy.speed;
                
                if ( fairy.position.y <= 0 ) {
                  fairy.position.y = 0f;
                  fairy.imageScale = new Vector3( -1f, 1f );
                  isChapterMove = false;
                }
                chaCount++;
              }
            }
          }
          else if ( chapter == 1 ) {
            // no special move
          }
          else if ( chapter == 2 ) {
            if ( chapterMove == CHAPTER2_ENEMY_HUKKATU ) {
              if ( chapterMovePattern == 0 ) {

                // Revival: hit points return to the maximum, so SetText refills the bar, and the
                // image is reactivated. The image then fades in from the alpha that
                // ActionDefeatEnemy left, at 0.01 per frame.
                if ( chapterMovePatternCount == 0 ) {
                  enemy.hitpoint = enemy.maxHitpoint;
                  enemyObj.chaObj.SetActive( true );
                }
                
                float alpha = enemyObj.chaObj.GetComponent< Image >().color.a;
                alpha += 0.01f;
                enemyObj.chaObj.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
                
                if ( alpha >= 1 ) {
                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER2_CORE_ARAWARERU ) {
              if ( chapterMovePattern == 0 ) {
                bool running = ActionCore( chapterMovePatternCount );
                if ( !running ) {
                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER2_CORE_EXPLOSION ) {
              if ( chapterMovePattern == 0 ) {
                
                // The explosion starts at the core's local position, and the core is hidden so
                // only the blast shows.
                if ( chapterMovePatternCount == 0 ) {
                  explosion.transform.localPosition = core.transform.localPosition;
                  core.SetActive( false );
                }
                
                bool running = ActionExplosion( chapterMovePatternCount );
                if ( !running ) {
                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER2_WINDOW_MODORU ) {
              if ( chapterMovePattern == 0 ) {
                // Restores the normal poses, the white window and a white background in one frame.
                if ( chapterMovePatternCount == 0 ) {
                  playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                  playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                  SetWindowColor( false );

                  background.GetComponent< Image >().color = Color.white;
                  
                  isChapterMove = false;
                }
              }
            }
          }
          else if ( chapter == 3 ) {
            if ( chapterMove == CHAPTER3_ENEMY_BARRIER ) {
              if ( chapterMovePattern == 0 ) {
                bool running = ActionBarrier( chapterMovePatternCount );
                if ( !running ) {
                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER3_ENEMY_NO_BARRIER ) {
              if ( chapterMovePattern == 0 ) {
                
                // Hides the barrier in one frame.
                barrier.SetActive( false );
                
                isChapterMove = false;
              }
            }
          }
          else if ( chapter == 4 ) {
            if ( chapterMove == CHAPTER4_QUEEN_UE_IDO ) {
              if ( chapterMovePattern == 0 ) {
                
                // (120, 600) leads from the queen's start at (−180, 0) to (−60, 600). She walks
                // with the shared chaCount until y reaches 600.
                if ( chapterMovePatternCount == 0 ) {
                  queen.speed = new Vector3( 120f, 600f ).normalized * 5.0f;
                  queen.imageScale = new Vector3( 1f, 1f );
                }
                
                queen.position += queen.speed;
                
                if ( queen.position.y >= 600 ) {
                  queen.position.y = 600f;
                  queen.imageScale = new Vector3( -1f, 1f );
                  queen.imageNum = 0;
                  isChapterMove = false;
                }
                else {
                  queen.imageNum = GetWalkNum( chaCount );
                }
                chaCount++;
              }
            }
            else if ( chapterMove == CHAPTER4_METEO_ARAWARERU ) {
              if ( chapterMovePattern == 0 ) {
                // The sky tint runs first, and the star sound plays once it ends.
                bool running = ActionChangeSkyColor();
                if ( ! running ) {
                  SoundManager.Instance.PlaySE( SoundManager.se.SE_BATTLE_STAR );
                  
                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER4_METEO_TIKAZUKU ) {
              if ( chapterMovePattern == 0 ) {
                
                // The meteo moves (−5, −7) per frame from y 1100 until y is 50 or less, which
                // takes 150 frames and ends near x −150. The explosion sound plays on arrival.
                if ( chapterMovePatternCount == 0 ) {
                  meteo.SetActive( true );
                  meteo.transform.localScale = Vector3.one;
                  SoundManager.Instance.PlaySE( SoundManager.se.SE_BATTLE_STAR );
                }
                
                meteo.transform.localPosition += new Vector3( -5, -7 );
                if ( meteo.transform.localPosition.y <= 50 ) {
                  meteo.SetActive( false );
                  SoundManager.Instance.PlaySE( SoundManager.se.SE_BATTLE_EXPLOSION );

                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER4_METEO_EXPLOSION ) {
              if ( chapterMovePattern == 0 ) {
                // The blast and a 21-frame ground shake run together, and the move ends when the
                // blast has faded.
                bool running = ActionExplosion( chapterMovePatternCount );
                ActionShakeGround( chapterMovePatternCount );
                if ( !running ) {
                  isChapterMove = false;
                }
              }
            }
            else if ( chapterMove == CHAPTER4_WINDOW_MODORU ) {
              if ( chapterMovePattern == 0 ) {
                // Restores the normal poses and the white window. The background tint from the
                // meteo is left as it is.
                playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                SetWindowColor( false );

                isChapterMove = false;
              }
            }
            else if ( chapterMove == CHAPTER4_FAIRY_DYE ) {
              if ( chapterMovePattern == 0 ) {
                // Image 2 lies outside 0–1, so the flapping at the end of Update stops.
                fairy.imageNum = 2;

                isChapterMove = false;
              }
            }
            else if ( chapterMove == CHAPTER4_ALL_TIKAZUKU ) {
              if ( chapterMovePattern == 0 ) {
                
                // Heroes head for (150, 700) and (150, 550) and the queen for (−80, 600). Each one
                // stops when its y reaches its target, possibly up to one 5-unit step past it, and
                // the move ends when all three have arrived.
                if ( chapterMovePatternCount == 0 ) {
                  playerList[ 0 ].speed = new Vector3( 150f - playerList[ 0 ].position.x, 700f - playerList[ 0 ].position.y ).normalized * 5.0f;
                  playerList[ 1 ].speed = new Vector3( 150f - playerList[ 1 ].position.x, 550f - playerList[ 1 ].position.y ).normalized * 5.0f;
                  queen.speed = new Vector3( -80f - queen.position.x, 600f - queen.position.y ).normalized * 5.0f;
                  chaCount = 0;
                }
                
                bool arrived = true;
                if ( playerList[ 0 ].position.y >= 700 ) {
                  playerList[ 0 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                }
                else {
                playerList[ 0 ].position += playerList[ 0 ].speed;
                  playerList[ 0 ].imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
                  arrived = false;
                }

                if ( playerList[ 1 ].position.y >= 550 ) {
                  playerList[ 1 ].imageNum = CHAPTER_COMMON_BRAVE_NORMAL + EpiloguePlayerWalkNum();
                }
                else {
                playerList[ 1 ].position += playerList[ 1 ].speed;
                  playerList[ 1 ].imageNum = GetWalkNum( chaCount ) + EpiloguePlayerWalkNum();
                  arrived = false;
                }
                
                if ( queen.position.y >= 600 ) {
                }
                else {
                queen.position += queen.speed;
                  arrived = false;
                }

                if ( arrived ) {
                  isChapterMove = false;
                }
              
                chaCount++;
              }
            }
            else if ( chapterMove == CHAPTER4_FAIRY_HUKKATU ) {
              if ( chapterMovePattern == 0 ) {
                // Image 3, also outside 0–1, so the fairy stays still and faces right.
                fairy.imageScale = new Vector3( -1f, 1f );
                fairy.imageNum = 3;

                isChapterMove = false;
              }
            }
            else if ( chapterMove == CHAPTER4_FAIRY_HIDARI ) {
              if ( chapterMovePattern == 0 ) {
                fairy.imageScale = new Vector3( 1f, 1f );

                isChapterMove = false;
              }
            }
            else if ( chapterMove == CHAPTER4_FAIRY_MIGI ) {
              if ( chapterMovePattern == 0 ) {
                fairy.imageScale = new Vector3( -1f, 1f );

                isChapterMove = false;
              }
            }
          }
        }

        else if ( moveType == MOVE_TYPE_TUTORIAL ) {
          if ( chapterMove == TUTORIAL_PAGE_0 ) {
            // Page 0 only clears every tutorial arrow.
            if ( chapterMovePattern == 0 && chapterMovePatternCount == 0 ) {
              ResetTutorial();
              isChapterMove = false;
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_1 ) {
            if ( chapterMovePattern == 0 ) {
              // Loads the tutorial screenshot into the conveyor image and shows the skip control.
              // Its text ping-pongs to y −120 every half second through iTween.
              tutorial.transform.FindChild( "Conveyor(Image)" ).GetComponent< Image >().sprite = Resources.Load< Sprite >( "Texture/tutorialSS" );

              skip.gameObject.SetActive( true );
              skip.transform.FindChild( "Skip(Text)" ).gameObject.SetActive( true );
              iTween.MoveTo( skip.transform.FindChild( "Skip(Text)" ).gameObject, iTween.Hash( "y", -120, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong ) );
              isChapterMove = false;
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_2 ) {
            if ( chapterMovePattern == 0 ) {
              // Shows the tutorial panel and dims the background to 128 of 255 in each channel.
              tutorial.SetActive( true );

              background.GetComponent< Image >().color = new Color32( 128, 128, 128, 255 );

              ResetTutorial();
              isChapterMove = false;
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_4 ) {
            // Each remaining page clears the arrows and then starts its own arrow animation at a
            // fixed spot.
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;

              SetTutorialArrow( new Vector3( 0, 250f ) );
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_6 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow2();
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_7 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow3();
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_9 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow( new Vector3( 230, 730 ) );
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_10 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow( new Vector3( 0, -80 ) );
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_12 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow( new Vector3( -140, 830 ) );
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_13 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow( new Vector3( 170, -40 ) );
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_14 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow( new Vector3( 230, 650 ) );
            }
          }
          else if ( chapterMove == TUTORIAL_PAGE_15 ) {
            if ( chapterMovePattern == 0 ) {
              ResetTutorial();
              isChapterMove = false;
              
              SetTutorialArrow( new Vector3( 0, 400 ) );
            }
          }
        }

        else if ( moveType == MOVE_TYPE_OUTLINE ) {
          if ( chapterMove == OUTLINE_IMAGE ) {
            if ( chapterMovePattern == 0 ) {
              // Shows the outline panel. The cover and texts keep the colours they already have.
              outline.SetActive( true );

              isChapterMove = false;
            }
          }
          else if ( chapterMove == OUTLINE_TEXT_1 ) {
            if ( chapterMovePattern == 0 ) {

              // Loads the first crawl text into slot 0 before the first scroll step places it.
              if ( chapterMovePatternCount == 0 ) {
                outlineTextIndex = 0;
                outlineTextChildList[ outlineTextIndex ].GetComponent< Text >().text = scenarioOutlineList[ 0 ];
              }

              // At 2 units per frame, 1350 units take 675 frames unless a fast-forward ends the
              // scroll.
              bool running = ActionOutline( chapterMovePatternCount, 1350f );
                if ( !running ) {
                  isChapterMove = false;
                }
            }
          }
          else if ( chapterMove == OUTLINE_TEXT_2 ) {
            if ( chapterMovePattern == 0 ) {
              
              if ( chapterMovePatternCount == 0 ) {
                outlineTextIndex = 1;
                outlineTextChildList[ outlineTextIndex ].GetComponent< Text >().text = scenarioOutlineList[ 1 ];
              }
              
              // Loads the second crawl text into slot 1; 1720 units take 860 frames at 2 per
              // frame.
              bool running = ActionOutline( chapterMovePatternCount, 1720f );
              if ( !running ) {
                isChapterMove = false;
              }
            }
          }
          else if ( chapterMove == OUTLINE_COVER ) {
            // This move has no sub-step check; it ends when the cover has faded out.
            bool running = ActionOutlineCover( chapterMovePatternCount );
            if ( ! running ) {
              isChapterMove = false;
            }
          }
          else if ( chapterMove == OUTLINE_OUT ) {
            if ( chapterMovePattern == 0 ) {
              // Hides the panel, then runs a garbage collection and unloads the assets that
              // nothing references anymore.
              outline.SetActive( false );

              isChapterMove = false;
              
              System.GC.Collect();
              Resources.UnloadUnusedAssets();
            }
          }
        }

        chapterMovePatternCount++;
      }
    }
    while ( extentionFlag );

    // The fairy flaps and bobs only while its image is 0 or 1. This runs once per frame after all
    // the passes.
    if ( fairy.imageNum == 0 || fairy.imageNum == 1 ) {
      fairy.imageNum = GetWalkNum( fairyChaCount );
      fairyChaCount++;
      fairy.Fly();
    }
    
    count++;
  }

  void LateUpdate() {
    // SetText runs after every Update, so each frame's model changes reach the UI in the same
    // frame.
    SetText();
  }

  public Mode GetMode() {
    return mode;
  }

  public void SetMode( Mode mode ) {
    // Resetting count makes the new mode's count == 0 set-up run on its first frame.
    this.mode = mode;
    count = 0;
  }
  
  public void Init( int chapter, bool epilogue ) {
    // Start reads these values, so this must be called before Start runs.
    this.chapter = chapter;
    this.epilogue = epilogue;
  }

  public void InitSettingManual() {
    // Start reads this flag, so this must be called before Start runs.
    manual = true;
  }

  public void NextPage() {
    // Past the last page, the outcome depends on MainManager's mode. proStory and setting end at
    // once. epiStory ends only once EpiLastNext has set NEXT; until then the page index just stays
    // past the end and play reads nothing. A collection prologue shows an interstitial and the
    // banner.
    scenarioPage++;

    if ( scenarioPage >= scenarioList.Count ) {
      if ( mm.GetMode() == MainManager.Mode.proStory ) {
        mm.EndProStory();
      }
      else if ( mm.GetMode() == MainManager.Mode.epiStory ) {
        if ( epiMove == EPI_MOVE_NEXT ) {
          mm.EndEpiStory();
        }
      }
      else if ( mm.GetMode() == MainManager.Mode.collection ) {
        if ( !epilogue ) {
          mm.ShowAdvertisingInterstitial( (int)AdvertisingManager.AdvertisingTimingMode.EpiStoryFull );
          mm.SetVisibilityAdvertisingBanner( true );
        }
      }
      else if ( mm.GetMode() == MainManager.Mode.setting ) {
        mm.EndSettingStory();
        mm.SetVisibilityAdvertisingBanner( true );
      }
    }
    else {
      PlayScenario();
    }
  }

  public void PlayScenario() {
    // Prepares the next page: rewinds to its first character, clears the text window, left-aligns
    // it, hides the share panel and cursor, and returns to play. It then runs a garbage collection
    // and unloads unused assets.
    scenarioIndex = 0;
    frame.GetComponent< Text >().alignment = TextAnchor.UpperLeft;
    frame.GetComponent< Text >().text = string.Empty;
    share.SetActive( false );
    shareBack.SetActive( false );
    cursor.SetActive( false );
    SetMode( Mode.play );
    
    System.GC.Collect();
    Resources.UnloadUnusedAssets();
  }

  public void ProStoryTutorialSkip() {
    // Setting the page to Count makes NextPage step past the end and run its end handling, such as
    // EndProStory in proStory mode.
    scenarioPage = scenarioList.Count;
    NextPage();
  }

  public void EpiLastNext() {
    // On round 0, after MainManager's chapter 0 or 4, the first call only opens the review request
    // and the second call advances. Other chapters and rounds advance at once. Advancing sets NEXT
    // so that NextPage can end the epiStory.
    if ( mm.round == 0 ) {
      if ( mm.chapter == 0 ) {
        if ( reviewFlag ) {
          epiMove = EPI_MOVE_NEXT;
          NextPage();
        }
        else {
          requestReview.SetActive( true );
          requestReview.transform.FindChild( "ReviewDescription(Text)" ).gameObject.SetActive( true );
          requestReview.transform.FindChild( "Review(Image)" ).gameObject.SetActive( true );
          requestReview.transform.FindChild( "Review(Image)" ).GetComponent< Image >().sprite = Resources.Load< Sprite >( "Texture/review" );
          reviewFlag = true;
        }
      }
      else if ( mm.chapter == 4 ) {
        if ( reviewFlag ) {
          epiMove = EPI_MOVE_NEXT;
          NextPage();
        }
        else {
          requestReview.SetActive( true );
          requestReview.transform.FindChild( "ReviewDescription(Text)" ).gameObject.SetActive( true );
          requestReview.transform.FindChild( "Review(Image)" ).gameObject.SetActive( true );
          requestReview.transform.FindChild( "Review(Image)" ).GetComponent< Image >().sprite = Resources.Load< Sprite >( "Texture/review" );
          reviewFlag = true;
        }
      }
      else {
        epiMove = EPI_MOVE_NEXT;
        NextPage();
      }
    }
    else {
      epiMove = EPI_MOVE_NEXT;
      NextPage();
    }
  }
  
  public void PlayAll() {
    // Asks Update to read the rest of the current page in one frame and to finish a running
    // outline scroll.
    allFlag = true;
  }

  private void SetInitText() {
    // Places every object at its model position and fills the bars from barHitpoint / maxHitpoint,
    // which is 1 after InitHitpoint.
    for ( int i = 0; i < playerObjList.Length; i++ ) {
      Player player = playerList[ i ];
      PlayerObj playerObj = playerObjList[ i ];

      playerObj.obj.transform.localPosition = player.position;
      playerObj.barObj.transform.FindChild( "On" ).GetComponent< Image >().fillAmount = ( 1.0f * player.barHitpoint ) / player.maxHitpoint;
    }
    
    enemyObj.obj.transform.localPosition = enemy.position;
    enemyObj.barObj.transform.FindChild( "On" ).GetComponent< Image >().fillAmount = ( 1.0f * enemy.barHitpoint ) / enemy.maxHitpoint;
    
    fairyObj.obj.transform.localPosition = fairy.position;
  }

  private void SetText() {
    // Copies the models onto the UI, writing a property only when it differs, so unchanged objects
    // are not touched each frame.
    for ( int i = 0; i < playerObjList.Length; i++ ) {
      Player player = playerList[ i ];
      PlayerObj playerObj = playerObjList[ i ];

      if ( playerObj.obj.transform.localPosition != player.position ) {
        playerObj.obj.transform.localPosition = player.position;
      }

      if ( player.barHitpoint > player.hitpoint ) {
        // The bar drains by 1.5 % of the maximum per frame, truncated. For 500 that is 7 per
        // frame, so a 214 hit drains in 31 frames; for 1000 it is 15 per frame. It is clamped at
        // the real value.
        player.barHitpoint -= (int)( player.maxHitpoint * 0.015f );
        if ( player.barHitpoint < player.hitpoint ) {
          player.barHitpoint = player.hitpoint;
        }
        
        playerObj.barObj.transform.FindChild( "On" ).GetComponent< Image >().fillAmount = ( 1.0f * player.barHitpoint ) / player.maxHitpoint;
      }
      
      if ( playerObj.obj.activeSelf != player.visible ) {
        playerObj.obj.SetActive( player.visible );
      }
      if ( playerObj.chaObj.transform.localPosition != player.imagePosition ) {
        playerObj.chaObj.transform.localPosition = player.imagePosition;
      }
      if ( playerObj.chaObj.transform.localScale != player.imageScale ) {
        playerObj.chaObj.transform.localScale = player.imageScale;
      }
      Image image = playerObj.chaObj.GetComponent< Image >();
      // Each hero has its own sprite list, indexed by imageNum; 0–4 are the values Update sets.
      if ( image.sprite != rs.battleCharaAllList[ i ][ player.imageNum ] ) {
        image.sprite = rs.battleCharaAllList[ i ][ player.imageNum ];
      }
    }
    
    if ( enemyObj.obj.transform.localPosition != enemy.position ) {
      enemyObj.obj.transform.localPosition = enemy.position;
    }
    
    if ( enemy.barHitpoint > enemy.hitpoint ) {
      enemy.barHitpoint -= (int)( enemy.maxHitpoint * 0.015f );
      if ( enemy.barHitpoint < enemy.hitpoint ) {
        enemy.barHitpoint = enemy.hitpoint;
      }
      
      enemyObj.barObj.transform.FindChild( "On" ).GetComponent< Image >().fillAmount = ( 1.0f * enemy.barHitpoint ) / enemy.maxHitpoint;
    }
    else if ( enemy.barHitpoint < enemy.hitpoint ) {
      enemy.barHitpoint += (int)( enemy.maxHitpoint * 0.015f );
      if ( enemy.barHitpoint > enemy.hitpoint ) {
        enemy.barHitpoint = enemy.hitpoint;
      }
      
      enemyObj.barObj.transform.FindChild( "On" ).GetComponent< Image >().fillAmount = ( 1.0f * enemy.barHitpoint ) / enemy.maxHitpoint;
    }
    
    if ( enemyObj.obj.activeSelf != enemy.visible ) {
      enemyObj.obj.SetActive( enemy.visible );
    }
    if ( enemyObj.chaObj.transform.localPosition != enemy.imagePosition ) {
      enemyObj.chaObj.transform.localPosition = enemy.imagePosition;
    }
    if ( enemyObj.chaObj.transform.localScale != enemy.imageScale ) {
      enemyObj.chaObj.transform.localScale = enemy.imageScale;
    }


    if ( fairyObj.obj.transform.localPosition != fairy.position ) {
      fairyObj.obj.transform.localPosition = fairy.position;
    }
    if ( fairyObj.obj.activeSelf != fairy.visible ) {
      fairyObj.obj.SetActive( fairy.visible );
    }
    if ( fairyObj.chaObj.transform.localPosition != fairy.imagePosition ) {
      fairyObj.chaObj.transform.localPosition = fairy.imagePosition;
    }
    if ( fairyObj.chaObj.transform.localScale != fairy.imageScale ) {
      fairyObj.chaObj.transform.localScale = fairy.imageScale;
    }
    Image fairyImage = fairyObj.chaObj.GetComponent< Image >();
    // The fairy and queen sprites are resized natively on each change, because their frames can
    // differ in size.
    if ( fairyImage.sprite != rs.battleFairyList[ fairy.imageNum ] ) {
      fairyImage.sprite = rs.battleFairyList[ fairy.imageNum ];
      fairyImage.SetNativeSize();
    }

    if ( queenObj.obj.activeSelf != queen.visible ) {
      queenObj.obj.SetActive( queen.visible );
    }
    if ( queenObj.obj.transform.localPosition != queen.position ) {
      queenObj.obj.transform.localPosition = queen.position;
    }
    if ( queenObj.chaObj.transform.localScale != queen.imageScale ) {
      queenObj.chaObj.transform.localScale = queen.imageScale;
    }
    Image queenImage = queenObj.chaObj.GetComponent< Image >();
    if ( queenImage.sprite != rs.battleQueenList[ queen.imageNum ] ) {
      queenImage.sprite = rs.battleQueenList[ queen.imageNum ];
      queenImage.SetNativeSize();
    }
  }
  
  private int GetWalkNum( int cnt ) {
    // Integer division makes the result 0 for cnt 0–9, 1 for 10–19 and 0 again for 20–29.
    int cnt2 = cnt / CHA_INTERVAL;
    return cnt2 % 2;
  }

  private int EpiloguePlayerWalkNum() {
    // Always returns 0, so every addition of this value leaves the image index unchanged.
    return 0;
  }

  private bool ActionAttackEnemy( int cnt ) {

    // Pulses the overlay alpha in 5-frame halves up to 150 of 255. cnt 0–4 rises through 0, 30,
    // 60, 90, 120 and cnt 5–9 falls from 150 to 30, giving three pulses. At cnt 30 the overlay is
    // hidden and the method returns false.
    if ( cnt == 0 ) {
      enemyObj.effObj.SetActive( true );
      enemyObj.effObj.GetComponent< Image >().color = new Color32( 255, 255, 255, 000 );
    }

    int interval = 5;
    byte colorMax = 150;
    bool rising = Mathf.Floor( cnt / interval ) % 2 == 0;
    
    if ( rising ) {
      float ratio = ( 1.0f * ( cnt % interval ) ) / interval;
      byte color = (byte)( colorMax * ratio );
      enemyObj.effObj.GetComponent< Image >().color = new Color32( 255, 255, 255, color );
    }
    else {
      float ratio = ( 1.0f * ( interval - ( cnt % interval ) ) ) / interval;
      byte color = (byte)( colorMax * ratio );
      enemyObj.effObj.GetComponent< Image >().color = new Color32( 255, 255, 255, color );
    }
    
    if ( cnt >= ( interval * 6 ) ) {
      enemyObj.effObj.SetActive( false );
      return false;
    }
    
    return true;
  }

  private bool ActionDefeatEnemy( int cnt ) {

    // The boss sound plays on the first frame. Up to cnt 70 the image blinks in 10-frame halves,
    // hidden for 0–9 and shown for 10–19, and shown at 70. After that alpha falls 0.01 per frame,
    // about 100 frames, and the method returns false at 0 or below.
    if ( cnt == 0 ) {
      SoundManager.Instance.PlaySE( SoundManager.se.SE_BATTLE_BOSS_DIE );
    }

    if ( cnt <= 70 ) {
      bool visible = Mathf.Floor( cnt / 10 ) % 2 == 1;
      enemyObj.chaObj.SetActive( visible );
    }
    else {
      float alpha = enemyObj.chaObj.GetComponent< Image >().color.a;
      alpha -= 0.01f;
      enemyObj.chaObj.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
    
      if ( alpha <= 0 ) {
        return false;
      }
    }

    return true;
  }

  private bool ActionCore( int cnt ) {
    // Fades the core in from transparent at 0.01 per frame, about 100 frames, with the barrier
    // sound on the first frame.
    if ( core == null ) {
      return false;
    }
    
    if ( cnt == 0 ) {
      core.SetActive( true );
      core.GetComponent< Image >().color = new Color( 1, 1, 1, 0 );
      SoundManager.Instance.PlaySE( SoundManager.se.SE_BATTLE_BARRIRE );
    }

    float alpha = core.GetComponent< Image >().color.a;
    alpha += 0.01f;
    core.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
    if ( alpha >= 1 ) {
      return false;
    }
    
    return true;
  }

  private bool ActionExplosion( int cnt ) {
    if ( explosion == null ) {
      return false;
    }
    
    // Grows the scale by 0.015 and lowers the alpha by 0.015 per frame from the image's current
    // alpha. From alpha 1 the blast ends after about 67 frames at roughly twice its scale and
    // hides itself.
    if ( cnt == 0 ) {
      explosion.SetActive( true );
      SoundManager.Instance.PlaySE( SoundManager.se.SE_BATTLE_EXPLOSION );
    }
    
    explosion.transform.localScale += Vector3.one * 0.015f;
    float alpha = explosion.GetComponent< Image >().color.a;
    alpha -= 0.015f;
    explosion.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
    
    if ( alpha <= 0 ) {
      explosion.SetActive( false );
      return false;
    }

    return true;
  }

  private bool ActionBarrier( int cnt ) {
    if ( barrier == null ) {
      return false;
    }
    
    // Fades the barrier in from transparent at 0.01 per frame, about 100 frames, with the barrier
    // sound on the first frame.
    if ( cnt == 0 ) {
      barrier.SetActive( true );
      barrier.GetComponent< Image >().color = new Color( 1, 1, 1, 0 );
      SoundManager.Instance.PlaySE( SoundManager.se.SE_BATTLE_BARRIRE );
    }

    float alpha = barrier.GetComponent< Image >().color.a;
    alpha += 0.01f;
    barrier.GetComponent< Image >().color = new Color( 1, 1, 1, alpha );
    if ( alpha >= 1 ) {
      return false;
    }

    return true;
  }

  private bool ActionChangeSkyColor() {
    // Lowers green and blue together from the background's current blue, 0.005 per frame, with red
    // fixed at 1. From white it stops at about (1, 0.5, 0.5) after roughly 100 frames.
    float color = background.GetComponent< Image >().color.b;
    color -= 0.005f;
    background.GetComponent< Image >().color = new Color( 1, color, color );

    if ( color <= 0.5f ) {
      return false;
    }

    return true;
  }
  
  private bool ActionShakeGround( int cnt ) {
    Vector3 pos;
    bool shaking;
    
    // cnt 0–5 gives (10, 10), 6–10 (−10, −10), 11–15 (10, −10), 16–20 (−10, 10), then zero. These
    // positions are absolute, so the background and characters end at their local origin.
    if ( cnt > 20 ) {
      pos = Vector3.zero;
      shaking = false;
    }
    else if ( cnt > 15 ) {
      pos = new Vector3( -10f, 10f );
      shaking = true;
    }
    else if ( cnt > 10 ) {
      pos = new Vector3( 10f, -10f );
      shaking = true;
    }
    else if ( cnt > 5 ) {
      pos = new Vector3( -10f, -10f );
      shaking = true;
    }
    else {
      pos = new Vector3( 10f, 10f );
      shaking = true;
    }
    
    background.transform.localPosition = pos;
    character.transform.localPosition = pos;
    return shaking;
  }

  private bool ActionFrame( int cnt ) {
    // The resting positions are captured on the first frame, and the same offsets as the ground
    // shake are added to them, so the window returns exactly after frame 20.
    if ( cnt == 0 ) {
      initFramePos = frame.transform.localPosition;
      initFrameBackPos = frameBack.transform.localPosition;
    }

    Vector3 pos;
    bool shaking;
    
    if ( cnt > 20 ) {
      pos = Vector3.zero;
      shaking = false;
    }
    else if ( cnt > 15 ) {
      pos = new Vector3( -10f, 10f );
      shaking = true;
    }
    else if ( cnt > 10 ) {
      pos = new Vector3( 10f, -10f );
      shaking = true;
    }
    else if ( cnt > 5 ) {
      pos = new Vector3( -10f, -10f );
      shaking = true;
    }
    else {
      pos = new Vector3( 10f, 10f );
      shaking = true;
    }

    frame.transform.localPosition = initFramePos + pos;
    frameBack.transform.localPosition = initFrameBackPos + pos;
    return shaking;
  }

  private bool ActionOutline( int cnt, float py = 1720 ) {
    
    // Frame 0 puts the current text at −py and the other at 0. Later frames raise both by 2 and
    // finish when the current text reaches y 0 or a fast-forward arrives, then park the current
    // text at 0 and the other at 1720.
    if ( cnt == 0 ) {
      for ( int i = 0; i < 2; i++ ) {
        int idx = ( outlineTextIndex + i ) % 2;
        outlineTextChildList[ idx ].transform.localPosition = new Vector3( 0, -py + py * i );
      }
    }
    else {

      for ( int i = 0; i < 2; i++ ) {
        outlineTextChildList[ i ].transform.localPosition += new Vector3( 0, 2f );
      }

      bool finished = false;
      if ( outlineAllFlag ) {
        outlineAllFlag = false;
        finished = true;
      }
      
      if ( outlineTextChildList[ outlineTextIndex ].transform.localPosition.y >= 0 ) {
        finished = true;
      }
      
      if ( finished ) {
        for ( int i = 0; i < 2; i++ ) {
          int idx = ( outlineTextIndex + i ) % 2;
          outlineTextChildList[ idx ].transform.localPosition = new Vector3( 0, 1720 * i );
        }
        
        return false;
      }
    }

    return true;
  }

  private bool ActionOutlineCover( int cnt ) {
    // Fades the cover and both texts together, using the cover's alpha for all three and 0.015 per
    // frame; from 1 it takes about 67 frames.
    float alpha = outlineCoverChild.GetComponent< Image >().color.a;
    alpha -= 0.015f;
    outlineCoverChild.GetComponent< Image >().color = new Color( 0, 0, 0, alpha );
    for ( int i = 0; i < 2; i++ ) {
      outlineTextChildList[ i ].GetComponent< Text >().color = new Color( 1, 1, 1, alpha );
    }
    
    if ( alpha <= 0 ) {
      return false;
    }

    return true;
  }

  private void SetWindowColor( bool crisis ) {
    // Applies orange (255, 100, 0) for the pinch state, or white otherwise, to the text, the name
    // plate and both backgrounds.
    Color col;
    if ( crisis ) {
      col = new Color32( 255, 100, 0, 255 );
    }
    else {
      col = Color.white;
    }
    
    frame.GetComponent< Text >().color = col;
    plate.GetComponent< Text >().color = col;

    frameBack.GetComponent< Image >().color = col;
    plateBack.GetComponent< Image >().color = col;
  }

  private void ResetTutorial() {
    // Hides all three tutorial arrows. Their running tweens are stopped only when an arrow is set
    // up again.
    tutorial.transform.FindChild( "Flick(Image)" ).gameObject.SetActive( false );
    tutorial.transform.FindChild( "FlickBaggageLeft(Image)" ).gameObject.SetActive( false );
    tutorial.transform.FindChild( "FlickBaggageRight(Image)" ).gameObject.SetActive( false );
  }

  private void SetTutorialArrow( Vector3 pos ) {
    // Stops any tween already on the arrow before starting a new one, so loops do not pile up when
    // a page repeats. The arrow then slides 70 units down from pos in a one-second linear loop.
    GameObject child = tutorial.transform.FindChild( "Flick(Image)" ).gameObject;
    child.SetActive( true );
    child.transform.localPosition = pos;
    iTween.Stop( child );
    iTween.MoveTo( child, iTween.Hash( "y", pos.y - 70, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop ) );
  }

  private void SetTutorialArrow2() {
    // Two horizontal arrows, starting at (−50, 50) and (50, 50), each slide 50 units outward in
    // one-second loops.
    GameObject child = tutorial.transform.FindChild( "FlickBaggageLeft(Image)" ).gameObject;
    child.SetActive( true );
    Vector3 pos = new Vector3( -50, 50 );
    child.transform.localPosition = pos;
    iTween.Stop( child );
    iTween.MoveTo( child, iTween.Hash( "x", pos.x - 50, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop ) );

    child = tutorial.transform.FindChild( "FlickBaggageRight(Image)" ).gameObject;
    child.SetActive( true );
    pos = new Vector3( 50, 50 );
    child.transform.localPosition = pos;
    iTween.Stop( child );
    iTween.MoveTo( child, iTween.Hash( "x", pos.x + 50, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop ) );
  }

  private void SetTutorialArrow3() {
    // Two arrows at (−240, 330) and (240, 330), rotated 90° and 270°, each slide 70 units down in
    // one-second loops.
    GameObject child = tutorial.transform.FindChild( "FlickBaggageLeft(Image)" ).gameObject;
    child.SetActive( true );
    Vector3 pos = new Vector3( -240, 330 );
    child.transform.localPosition = pos;
    child.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 90 ) );
    iTween.Stop( child );
    iTween.MoveTo( child, iTween.Hash( "y", pos.y - 70, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop ) );

    child = tutorial.transform.FindChild( "FlickBaggageRight(Image)" ).gameObject;
    child.SetActive( true );
    pos = new Vector3( 240, 330 );
    child.transform.localPosition = pos;
    child.transform.localRotation = Quaternion.Euler( new Vector3( 0, 0, 270 ) );
    iTween.Stop( child );
    iTween.MoveTo( child, iTween.Hash( "y", pos.y - 70, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop ) );
  }

  private void OnDestroy() {
    // Stops every iTween tween, including the looping skip and arrow tweens, when this object is
    // destroyed.
    iTween.Stop();
  }
}
