CREATE TABLE Tracks (ID int, URL text, TITLE text);
