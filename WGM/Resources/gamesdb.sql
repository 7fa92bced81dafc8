CREATE TABLE gamecentral (
    ID COUNTER PRIMARY KEY,
    gamename TEXT(255) DEFAULT '',
    savegamepath TEXT(255) DEFAULT 'NOT SET',
    gamecompatibility TEXT(255) DEFAULT '',
    rcomprel TEXT(255) DEFAULT '',
    rreldate TEXT(255) DEFAULT '',
    gametype TEXT(255) DEFAULT '',
    reviewnote TEXT(255) DEFAULT '',
    reviewplus MEMO DEFAULT '',
    reviewmoin MEMO DEFAULT '',
    gamedescription MEMO DEFAULT '',
    pathtogame TEXT(255) DEFAULT 'NOT SET',
    lastplayed TEXT(255) DEFAULT 'Never Played',
    completed TEXT(255) DEFAULT 'No',
    lastplayedweek TEXT(255) DEFAULT '0',
    lastplayedmonth TEXT(255) DEFAULT '0',
    completedresult TEXT(255) DEFAULT '0',
    completedstatus TEXT(255) DEFAULT '',
    favorite TEXT(255) DEFAULT 'No'
);
CREATE TABLE timetrack (
    ID COUNTER PRIMARY KEY,
    gamelink TEXT(255),
    sessiontime INTEGER,
    playday INTEGER,
    playweek INTEGER,
    playmonth INTEGER,
    playyear INTEGER,
    completedstatus TEXT(255),
    completedtype TEXT(255)
);
