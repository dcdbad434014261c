-- 古诗与成语数据库 (shuerte.db 由构建生成)
BEGIN;
CREATE TABLE poem (title TEXT, content TEXT, author TEXT, age TEXT, content_1 TEXT, desc1 TEXT, desc2 TEXT, desc3 TEXT);
CREATE TABLE cy (chengyu TEXT PRIMARY KEY, pinyin TEXT, "explain" TEXT);

INSERT INTO poem VALUES ('静夜思', '床前明月光，|疑是地上霜。|举头望明月，|低头思故乡。', '李白', '唐',
'床前明月光，疑是地上霜。
举头望明月，低头思故乡。',
'注释：疑，好像；举头，抬头。',
'明亮的月光洒在床前，好像地上铺了一层白霜。抬头望着天上的明月，低下头来不禁思念起故乡。',
'诗人借月光写乡愁，语言浅白，一抬头一低头之间，思乡之情自然流出。');

INSERT INTO poem VALUES ('春晓', '春眠不觉晓，|处处闻啼鸟。|夜来风雨声，|花落知多少。', '孟浩然', '唐',
'春眠不觉晓，处处闻啼鸟。
夜来风雨声，花落知多少。',
'注释：晓，天亮；闻，听到；啼鸟，鸟的叫声。',
'春天睡得香甜，不知不觉天已亮了，到处都能听到鸟儿的叫声。想起昨夜的风声雨声，不知吹落了多少花朵。',
'诗人从听觉写春天的早晨，由鸟声想到夜里的风雨，又由风雨想到落花，喜春之中带着惜春之情。');

INSERT INTO poem VALUES ('登鹳雀楼', '白日依山尽，|黄河入海流。|欲穷千里目，|更上一层楼。', '王之涣', '唐',
'白日依山尽，黄河入海流。
欲穷千里目，更上一层楼。',
'注释：鹳雀楼，在今山西永济，前临黄河；依，靠着；穷，尽。',
'夕阳靠着西山渐渐落下，黄河向着大海滚滚奔流。想要看到千里之外的景色，就要再登上一层楼。',
'前两句写登楼所见的壮阔景色，后两句由景生理，说明只有站得更高才能看得更远。');

INSERT INTO poem VALUES ('悯农（其二）', '锄禾日当午，|汗滴禾下土。|谁知盘中餐，|粒粒皆辛苦。', '李绅', '唐',
'锄禾日当午，汗滴禾下土。
谁知盘中餐，粒粒皆辛苦。',
'注释：悯，怜悯；锄禾，给禾苗松土除草；皆，都。',
'正午烈日当头，农民还在田里锄草，汗水滴进禾苗下的泥土。有谁知道盘中的饭食，每一粒都来得这样辛苦。',
'诗人用烈日下劳作的场面写出农民的艰辛，劝人珍惜粮食，语言朴素，流传极广。');

INSERT INTO poem VALUES ('江雪', '千山鸟飞绝，|万径人踪灭。|孤舟蓑笠翁，|独钓寒江雪。', '柳宗元', '唐',
'千山鸟飞绝，万径人踪灭。
孤舟蓑笠翁，独钓寒江雪。',
'注释：绝，断绝；径，小路；蓑笠，蓑衣和斗笠。',
'群山之中不见飞鸟，条条小路上也没有行人的足迹。只有一位披蓑衣戴斗笠的老翁，独自坐在小船上，在大雪覆盖的寒江上垂钓。',
'诗人用千山万径的空寂衬托孤舟独钓的老翁，画面清冷，寄托了贬谪之后孤高不屈的心境。');

INSERT INTO poem VALUES ('早发白帝城', '朝辞白帝彩云间，|千里江陵一日还。|两岸猿声啼不住，|轻舟已过万重山。', '李白', '唐',
'朝辞白帝彩云间，千里江陵一日还。
两岸猿声啼不住，轻舟已过万重山。',
'注释：发，出发；白帝城，在今重庆奉节；江陵，今湖北荆州；还，返回。',
'清晨告别彩云缭绕的白帝城，千里之外的江陵一天就能到达。两岸猿猴的啼声还在耳边回响，轻快的小船已经驶过了万重青山。',
'此诗作于诗人遇赦东归途中，写江水奔流、轻舟疾行，字里行间洋溢着轻快喜悦的心情。');

INSERT INTO cy VALUES ('一心一意', 'yī xīn yī yì', '心思专一，没有别的念头。');
INSERT INTO cy VALUES ('画龙点睛', 'huà lóng diǎn jīng', '比喻在关键处用几句话点明要旨，使内容更加生动有力。');
INSERT INTO cy VALUES ('守株待兔', 'shǒu zhū dài tù', '比喻死守狭隘经验，不知变通；也比喻妄想不劳而获。');
INSERT INTO cy VALUES ('对牛弹琴', 'duì niú tán qín', '比喻对不懂道理的人讲道理，白费口舌。');
INSERT INTO cy VALUES ('亡羊补牢', 'wáng yáng bǔ láo', '比喻出了问题以后想办法补救，可以防止继续受损失。');
INSERT INTO cy VALUES ('井底之蛙', 'jǐng dǐ zhī wā', '比喻见识狭窄的人。');
INSERT INTO cy VALUES ('自相矛盾', 'zì xiāng máo dùn', '比喻自己的言行前后抵触。');
INSERT INTO cy VALUES ('百发百中', 'bǎi fā bǎi zhòng', '形容射箭或打枪每次都命中目标；也比喻做事有充分把握。');
INSERT INTO cy VALUES ('半途而废', 'bàn tú ér fèi', '事情没有做完就停止了。');
INSERT INTO cy VALUES ('车水马龙', 'chē shuǐ mǎ lóng', '车像流水，马像游龙，形容来往车马很多，十分热闹。');
INSERT INTO cy VALUES ('风和日丽', 'fēng hé rì lì', '微风和畅，阳光明丽，形容晴朗暖和的天气。');
INSERT INTO cy VALUES ('鸟语花香', 'niǎo yǔ huā xiāng', '鸟叫得好听，花开得喷香，形容春天的美好景象。');
INSERT INTO cy VALUES ('四面八方', 'sì miàn bā fāng', '指周围各地或各个方面。');
INSERT INTO cy VALUES ('七上八下', 'qī shàng bā xià', '形容心神不定，慌乱不安。');
INSERT INTO cy VALUES ('三心二意', 'sān xīn èr yì', '又想这样又想那样，形容犹豫不决或意志不专一。');
INSERT INTO cy VALUES ('五颜六色', 'wǔ yán liù sè', '形容色彩繁多。');
INSERT INTO cy VALUES ('千军万马', 'qiān jūn wàn mǎ', '形容兵马很多，声势浩大。');
INSERT INTO cy VALUES ('十全十美', 'shí quán shí měi', '十分完美，毫无欠缺。');
INSERT INTO cy VALUES ('九牛一毛', 'jiǔ niú yī máo', '比喻极大数量中极微小的数量，微不足道。');
INSERT INTO cy VALUES ('万紫千红', 'wàn zǐ qiān hóng', '形容百花齐放，色彩艳丽。');
INSERT INTO cy VALUES ('专心致志', 'zhuān xīn zhì zhì', '把心思全放在上面，形容一心一意，聚精会神。');
INSERT INTO cy VALUES ('聚精会神', 'jù jīng huì shén', '形容精神高度集中。');
INSERT INTO cy VALUES ('温故知新', 'wēn gù zhī xīn', '温习旧的知识，能得到新的理解和体会。');
INSERT INTO cy VALUES ('熟能生巧', 'shú néng shēng qiǎo', '熟练了就能找到窍门，干得更好。');
COMMIT;
