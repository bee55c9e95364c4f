-- Tables the code reads from the Jet databases, kept as SQLite files (stubs/OleDb.cs).
-- Every .mdb may be made from the whole file; the comments say where each table belongs.
-- INTEGER only where the given SQL compares with a bare number (ano, huno, junbimul.aweekt).

-- year_table.mdb
CREATE TABLE time_table (u1 TEXT, st2 TEXT);
CREATE TABLE year_table (ano INTEGER, anow TEXT, aweekt TEXT, aday TEXT, adate TEXT, ailsu TEXT, asubj TEXT, achasi TEXT);
CREATE TABLE binn (weekt TEXT, tagn TEXT, nae TEXT);
CREATE TABLE junbimul (aweekt INTEGER, hakgi TEXT, yuil TEXT, naeyoung TEXT, hang TEXT, bang TEXT);

-- sm_md.mdb
CREATE TABLE huhangsa (huno INTEGER, huweek TEXT, shmd TEXT, nayoung TEXT, yuil TEXT, huyear TEXT, huha TEXT, huchasi TEXT);

-- sjN.mdb (sj1.mdb, sj2.mdb)
CREATE TABLE 행 (sgno TEXT, sub TEXT, nae TEXT, subj TEXT, sp_t TEXT, sil TEXT, sdan TEXT, allnae TEXT, sgs TEXT, sgt TEXT, scs TEXT, sct TEXT);
CREATE TABLE 국 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 도 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 사 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 수 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 과 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 실 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 체 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 음 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 미 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 영 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 창 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);
CREATE TABLE 통 (sdan TEXT, ssub TEXT, scs TEXT, sct TEXT, sgs TEXT, sgt TEXT, sjun TEXT, stjun TEXT, sp_i TEXT, sp_t TEXT, ayoung TEXT, sp3 TEXT, sgno TEXT);

-- issue 3 (layout 1's missing members): year_table.mdb
CREATE TABLE gajung (hakgi TEXT, weekt TEXT, nae TEXT);
CREATE TABLE suhang (weekt TEXT, subj TEXT, dan TEXT, nae TEXT, bang TEXT);

-- issue 5 (the specialist-teacher plan): sm_md.mdb, the subjects and classes the teacher takes;
-- each class's lessons sit in sjN.mdb under "grade + first letter of the subject + _ + class" (3영_1)
CREATE TABLE jundam (jsubj TEXT, jyear TEXT, jban TEXT);
