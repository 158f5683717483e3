-- Test data, loaded after Library/db/schema.sql and stubs/Supabase/auth.sql.
INSERT INTO "Cards" ("Title", "Id_arcan", "Id_suit", "Image") VALUES
    ('Двойка жезлов', 2, 1, 'cards/wands_02.jpg'),
    ('Тройка мечей', 2, 2, 'cards/swords_03.jpg'),
    ('Двойка пентаклей', 2, 4, 'cards/pentacles_02.jpg');

-- Users 1 and 2; ids of added rows count on after them.
INSERT INTO "Users" ("Name", "Date_of_birth", "Id_gender", "UID") VALUES
    ('Анна', '2004-12-02', 1, '4584e154-96db-4fbf-a26a-83187c7ae636'),
    ('Иван', '2000-05-14', 2, '92c159f5-c368-4a44-a3f4-9d9d206be89a');

INSERT INTO auth.users (id, email, encrypted_password) VALUES
    ('4584e154-96db-4fbf-a26a-83187c7ae636', 'user@user.example', crypt('user12345', gen_salt('bf')));
