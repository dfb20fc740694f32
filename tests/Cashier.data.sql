-- Passwords: secret, Pässwort1, none.
INSERT INTO Cashier (ID, Number, Password) VALUES (1, '1', 'hy3xEAZigeqOHVpkHsKfwA=='), (2, '2', 'wYwB9NiAv3I9W3qYtDzCWg=='), (3, '3', NULL);
