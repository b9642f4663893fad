CREATE EXTENSION pgcrypto;
CREATE TABLE users (user_code varchar(20) PRIMARY KEY, exchanges_allowed text NOT NULL, mcxsx_fim_instruments text NOT NULL DEFAULT '', password_hash text NOT NULL);
CREATE TABLE user_indices (user_code varchar(20) NOT NULL, index_name varchar(20) NOT NULL, token int NOT NULL, market_segment_id int NOT NULL);
CREATE TABLE index_feed (ntoken int PRIMARY KEY, ncurrentindexvalue bigint NOT NULL, nclose bigint NOT NULL);

INSERT INTO users VALUES ('DEMO', 'NSE:EQ,FUTIDX|BSE:EQ', '', crypt('demo', gen_salt('bf'))), ('AGRI', 'MCX:FUTCOM|NCDEX:FUTCOM', '', crypt('agri', gen_salt('bf')));
INSERT INTO user_indices VALUES ('DEMO', 'NIFTY', 26000, 1), ('DEMO', 'SENSEX', 19000, 3), ('DEMO', 'DJIA', 26027, 2), ('DEMO', 'MCX COMDEX', 323, 5),
  ('AGRI', 'MCX COMDEX', 323, 5), ('AGRI', 'NCDEX AGRI', 103, 7), ('AGRI', 'NIFTY', 26000, 1);
INSERT INTO index_feed VALUES (26000, 2585050, 2570000), (19000, 8450025, 8461000), (323, 612000, 612000), (103, 31225000, 31000000),
  (26027, 4410000, 4395000), (26028, 598000, 601000), (26039, 825000, 825000);
